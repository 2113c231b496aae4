/*
 * Serializable record holding a scene count, a song BPM and bpmToTime.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class SceneInfo
{
    public int		sceneCount;
    public float    songBPM;
    public float	bpmToTime;
}
