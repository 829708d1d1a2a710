using UnityEngine;

/// <summary>
/// Stores named bools in PlayerPrefs as 1 or 0, with keys prefixed by the runtime type name, so a
/// subclass reads a different set.
/// </summary>
public class FlagsManager : Singleton<FlagsManager>
{
    
    public void SetFlag(string flagName, bool state)
    {
        // PlayerPrefs writes reach disk on PlayerPrefs.Save or a normal quit.
        PlayerPrefs.SetInt(this.GetType().ToString() + "_" + flagName, state ? 1 : 0 );
    }

   
    public bool FlagExists(string flagName)
    {
        return PlayerPrefs.HasKey(this.GetType().ToString() + "_" + flagName);
    }

    /// <summary>
    /// Gets the flag corresponding to the given flagName
    /// </summary>
    /// <param name="flagName"></param>
    /// <param name="defaultFlagIfNotDefined">optional, false per default</param>
    /// <returns></returns>
    public bool GetFlag(string flagName, bool defaultFlagIfNotDefined = false)
    {
        string flag = this.GetType().ToString() + "_" + flagName;
        
        if(!PlayerPrefs.HasKey(flag)){
            // The first read stores its default, so later reads return that value even if a
            // different default is passed.
            SetFlag(flagName, defaultFlagIfNotDefined);
        }

        return PlayerPrefs.GetInt(flag) == 1;
    }

    /// <summary>
    /// If the flag is true, set it to false and vice versa.
    /// Flag must have been stored before calling this method
    /// </summary>
    /// <param name="flagName"></param>
    /// <returns>the new flag's state</returns>
    public bool InvertFlag(string flagName) //Invert et non Revert !!
    {
        // A missing flag is first stored as false, so inverting it yields true.
        SetFlag(flagName, !GetFlag(flagName, false));
        return GetFlag(flagName, false);
    }
}
