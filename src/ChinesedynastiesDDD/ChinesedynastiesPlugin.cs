/*
 * BepInEx plugin entry point. The constructor sets test false and calls the loader bootstrap.
 * OnGUI draws the camera's position as a red label only while test is true.
 */
using BepInEx;
using ChinesedynastiesD;
using UnityEngine;

namespace ChinesedynastiesDDD
{
    [BepInPlugin("SLMA.Chinesedynasties", "Chinesedynasties", "1.0.0.0")]       
    public class ChinesedynastiesPlugin : BaseUnityPlugin
    {
        bool test;

        public ChinesedynastiesPlugin()
        {
            test = false;
            Chinesedynasties.LoaderBootstrapper.UnitGlad();
        }

        void OnGUI()
        {
            if (test)
            {
                GUIStyle style = new GUIStyle();
                style.normal.textColor = Color.red;
                // The text scales with screen width: 1920 pixels gives font size 24, and the label
                // sits at 1920/18 ≈ 106.7 from the top.
                style.fontSize = Screen.width / 80;
                GUI.Label(new Rect(0f, Screen.width / 18f, Screen.width, 80f), new GUIContent((((FindObjectOfType<CameraMovement>().transform.root.GetComponentInChildren<Camera>()).transform.position).ToString())), style);
            }
        }
    }
}
