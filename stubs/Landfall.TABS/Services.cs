// Stand-in for the game (Landfall.TABS): the service locator that a battle scene holds, and its
// services. Plain: the save service remembers unlocked secrets; particles and sounds are not played.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Landfall.TABS
{
    public class ServiceLocator : MonoBehaviour
    {
        static readonly object[] services = { new SaveLoaderService(), new ParticlePlayer(), new SoundPlayer() };
        public static T GetService<T>() where T : class => services.OfType<T>().FirstOrDefault();
    }

    public interface ISaveLoaderService
    {
        bool HasUnlockedSecret(string key);
        void UnlockSecret(string key);
    }

    public class SaveLoaderService : ISaveLoaderService
    {
        readonly HashSet<string> unlockedSecrets = new HashSet<string>();
        public bool HasUnlockedSecret(string key) => unlockedSecrets.Contains(key);
        public void UnlockSecret(string key) => unlockedSecrets.Add(key);
    }

    public class ParticlePlayer
    {
        public void PlayEffect(int index, Vector3 position, Vector3 direction, Transform parent) { }
    }

    public class SoundPlayer
    {
        public void PlaySoundEffect(string effectRef, float volumeMultiplier, Vector3 position, SoundEffectVariations.MaterialType materialType, Transform parent, float pitch) { }
    }

    public class SoundEffectVariations
    {
        public enum MaterialType { Default }
    }
}

public class CameraMovement : MonoBehaviour { }
