// Stand-in for the plug-in loader (BepInEx): the base class of a plug-in and its attribute. The
// host (example, tests) creates the plug-in as the loader does, as a component of a loader object.
using System;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version) { }
    }

    public abstract class BaseUnityPlugin : MonoBehaviour { }
}
