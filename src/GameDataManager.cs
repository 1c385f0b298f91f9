/*
 * Reads and writes named integers in Unity's PlayerPrefs under the given key.
 */
using UnityEngine;

public class GameDataManager : MonoBehaviour {

    static int GetData(string Name)
    {
        return PlayerPrefs.GetInt(Name);

    }

    void SetData(string Name , int Num )
    {
        PlayerPrefs.SetInt(Name, Num);
    }

}
