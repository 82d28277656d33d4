/*
 * Adds Vector2, Vector3 and array storage on top of PlayerPrefs by joining the values into one
 * string per key. Numeric and bool arrays use '|' as the separator, and string arrays use '\n' or
 * a chosen character. Vectors go through the float-array path. Each setter returns false when the
 * array is empty or when PlayerPrefs.SetString throws. Each getter splits and converts the stored
 * string, and returns an empty array, a supplied default or Vector3.zero when the key is absent.
 */
using System;
using System.Text;
using UnityEngine;

/// <summary>
/// PlayerPrefsX
/// 
/// ■特徴
/// PlayerPrefsにVector3、配列の保存を追加しています。
/// </summary>
public static class PlayerPrefsX {
  #region Vector3
  public static bool SetVector3(string key, Vector3 vector) {
    // The vector is stored as three floats, e.g. (1, 2.5, 0) is written as "1|2.5|0" in the
    // current number format.
    return SetFloatArray(key, new[]{vector.x, vector.y, vector.z});
  }

  public static Vector3 GetVector3(string key) {
    var floatArray = GetFloatArray(key);
    // A missing key gives an empty array and so returns Vector3.zero. Fewer than three stored
    // values also return zero, and any extra values are ignored.
    return floatArray.Length < 3 ?
      Vector3.zero : new Vector3(floatArray[0], floatArray[1], floatArray[2]);
  }
  #endregion

  #region Vector2
  public static bool SetVector2(string key, Vector3 vector) {
    // Only x and y are kept; the argument's z is dropped.
    return SetFloatArray(key, new[]{vector.x, vector.y});
  }

  public static Vector3 GetVector2(string key, Vector3 defaultVec) {
    var floatArray = GetFloatArray(key);
    // Reading back always sets z to 1.0, e.g. a stored (3, 4, 9) returns (3, 4, 1). Fewer than two
    // stored values return defaultVec.
    return floatArray.Length < 2 ? 
      defaultVec : new Vector3(floatArray[0], floatArray[1], 1.0f);
    }
    #endregion

    #region BoolArray
    public static bool SetBoolArray(string key, params bool[] boolArray) {
        // An empty array writes nothing and returns false, so any value already saved under the
        // key is left as it was. The same rule holds for every setter below.
        if (boolArray.Length == 0) {
            return false;
        }

        var stringBuilder = new StringBuilder();
        // A '|' is appended after every element except the last, e.g. {true, false} becomes
        // "True|False", which Convert.ToBoolean reads back.
        for (var i = 0; i < boolArray.Length - 1; ++i) {
            stringBuilder.Append(boolArray[i]).Append("|");
        }
        stringBuilder.Append(boolArray[boolArray.Length - 1]);

        try {
            PlayerPrefs.SetString(key, stringBuilder.ToString());
        }
        catch (Exception){
            return false;
        }

        return true;
    }

    public static bool[] GetBoolArray(string key) {
        if (PlayerPrefs.HasKey(key)) {
            // Split always returns at least one element, so a stored value never reads back as an
            // empty array. An element that is not "True" or "False" makes Convert.ToBoolean throw
            // FormatException.
            var values = PlayerPrefs.GetString(key).Split('|');
            var boolValues = new bool[values.Length];
            for (var i = 0; i < values.Length; i++) {
                boolValues[i] = Convert.ToBoolean(values[i]);
            }
            return boolValues;
        }
        return new bool[0];
    }

    /// <summary>
    /// The defaults are used only when the key is missing. A stored array is returned as it is,
    /// even if its length differs from defaultSize.
    /// </summary>
    public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize) {
        if (PlayerPrefs.HasKey(key)) {
            return GetBoolArray(key);
        }
        // A defaultSize of zero gives an empty array, and a negative one throws OverflowException.
        var boolValues = new bool[defaultSize];
        for (var i = 0; i < defaultSize; i++) {
            boolValues[i] = defaultValue;
        }
        return boolValues;
    }
    #endregion

    #region IntArray
    public static bool SetIntArray (string key, params int[] intArray) {
        if (intArray.Length == 0) {
            return false;
        }
        
        var stringBuilder = new StringBuilder();
        for (var i = 0; i < intArray.Length - 1; ++i) {
            stringBuilder.Append(intArray[i]).Append("|");
        }
        stringBuilder.Append(intArray[intArray.Length - 1]);
        
        try {
            PlayerPrefs.SetString(key, stringBuilder.ToString());
        }
        catch (Exception){
            return false;
        }
        
        return true;
    }
    
    public static int[] GetIntArray (string key) {
        if (PlayerPrefs.HasKey(key)) {
            var values = PlayerPrefs.GetString(key).Split('|');
            var intValues = new int[values.Length];
            for (var i = 0; i < values.Length; i++) {
                // Text that is not an integer, or is out of Int32 range, throws FormatException or
                // OverflowException instead of being skipped.
                intValues[i] = Convert.ToInt32(values[i]);
            }
            return intValues;
        }
        return new int[0];
    }
    
    public static int[] GetIntArray (string key, int defaultValue, int defaultSize) {
        if (PlayerPrefs.HasKey(key)) {
            return GetIntArray(key);
        }
        var intValues = new int[defaultSize];
        for (var i = 0; i < defaultSize; i++) {
            intValues[i] = defaultValue;
        }
        return intValues;
    }
    #endregion
    
    #region FloatArray
    public static bool SetFloatArray(string key, params float[] floatArray) {
        if (floatArray.Length == 0) {
            return false;
        }

        var stringBuilder = new StringBuilder();
        for (var i = 0; i < floatArray.Length - 1; ++i) {
            stringBuilder.Append(floatArray[i]).Append("|");
        }
        stringBuilder.Append(floatArray[floatArray.Length - 1]);

        try {
            PlayerPrefs.SetString(key, stringBuilder.ToString());
        }
        catch (Exception){
            return false;
        }

        return true;
    }

    public static float[] GetFloatArray(string key) {
        if (PlayerPrefs.HasKey(key)) {
            var values = PlayerPrefs.GetString(key).Split('|');
            var floatValues = new float[values.Length];
            for (var i = 0; i < values.Length; i++) {
                floatValues[i] = Convert.ToSingle(values[i]);
            }
            return floatValues;
        }
        return new float[0];
    }

    public static float[] GetFloatArray(string key, float defaultValue, int defaultSize) {
        if (PlayerPrefs.HasKey(key)) {
            return GetFloatArray(key);
        }
        var floatValues = new float[defaultSize];
        for (var i = 0; i < defaultSize; i++) {
            floatValues[i] = defaultValue;
        }
        return floatValues;
    }
    #endregion

    #region StringArray
    public static bool SetStringArray(string key, char separator, params string[] stringArray) {
        if (stringArray.Length == 0) {
            return false;
        }

        try {
            // Elements that contain the separator are not escaped, so {"a", "b|c"} saved with '|'
            // reads back as three elements.
            PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
        }
        catch (Exception) {
            return false;
        }

        return true;
    }
    
    public static bool SetStringArray(string key, params string[] stringArray) {
        // Newline is the default separator, and the getters that take no separator also assume it.
        if (!SetStringArray(key, '\n', stringArray)) {
            return false;
        }

        return true;
    }
    
    public static string[] GetStringArray(string key, char separator) {
        if (PlayerPrefs.HasKey(key)) {
            // The separator must match the one used when saving, or the split gives different
            // elements.
            return PlayerPrefs.GetString(key).Split(separator);
        }
        return new string[0];
    }
    
    public static string[] GetStringArray(string key) {
        if (PlayerPrefs.HasKey(key)) {
            return PlayerPrefs.GetString(key).Split('\n');
        }
        return new string[0];
    }
    
    public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize) {
        if (PlayerPrefs.HasKey(key)) {
            // The string elements are returned without conversion, so unlike the numeric getters
            // this cannot throw on the stored content.
            return PlayerPrefs.GetString(key).Split(separator);
        }
        var stringValues = new string[defaultSize];
        for (var i = 0; i < defaultSize; i++) {
            stringValues[i] = defaultValue;
        }
        return stringValues;
    }
    
    public static string[] GetStringArray(string key, string defaultValue, int defaultSize) {
        // Uses the newline default, matching the setter that takes no separator.
        return GetStringArray(key, '\n', defaultValue, defaultSize);
    }
    #endregion
}
