/*
 * An object that RH_SaveLoadHelper can save and load as a string dictionary: locally under
 * UserID + PlayerPrefsKey, or through a POST to TargetURL.
 */
using System.Collections.Generic;

namespace Melmemex.Interfaces
{
    public interface IRH_Saveable
    {
        string TargetURL { get; }

        string PlayerPrefsKey { get; }

        Dictionary<string, string> GetPostMsg();

        bool SetValue(Dictionary<string, string> valueDict);
    }
}
