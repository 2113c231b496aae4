/*
 * Empty class with no members.
 */
using UnityEngine;

public class RHUI_SocialGameService
{
}
