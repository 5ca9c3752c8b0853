/*
 * Defines serializable player, game and in-app purchase records that JsonUtility fills from JSON
 * by field name; the component itself only holds a sample string.
 */
using UnityEngine;

public class GameJsonScript : MonoBehaviour
{
    public string jsonexample;

    void Start()
    {
    }

    [System.Serializable]
    public struct MyPlayerClass
    {
        public int id;
        public string name;
        public string email;
        public string password;
        public int country;
        public int avatar;
        public string[] devices;
        public MyGameClass[] games;

        /// <summary>
        /// Fields absent from the JSON keep their default values; the nested arrays load because
        /// MyGameClass and MyInAppClass are marked Serializable.
        /// </summary>
        public static MyPlayerClass CreateFromJSON(string jsonString)
        {
            return JsonUtility.FromJson<MyPlayerClass>(jsonString);
        }
    }

    [System.Serializable]
    public class MyGameClass
    {
        public string name;
        public string login;
        public int score;
        public int rankCountry;
        public int rankWorld;
        public MyInAppClass[] inapp;
    }

    [System.Serializable]
    public class MyInAppClass
    {
        public string name;
        public string purchase;
    }
}
