/*
 * Writes an int array to the Unity console as one comma-separated line after an "Array : " prefix.
 */
using UnityEngine;

public class LogUtil {
  public static void LogArray (int[] intarray) {
    string str = "Array : ";
    
    for (int i = 0; i < intarray.Length; i++) {
      str += intarray[i].ToString() + (i < intarray.Length - 1 ? "," : "");
    }
    Debug.Log(str);
  }
}
