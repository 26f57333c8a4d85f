// Stand-in for ProCamera2D's shake extension (Com.LuisPedroFonseca.ProCamera2D): the scene's one
// camera-shake component with its presets. A shake is counted, not shown.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DShake : MonoBehaviour
    {
        private static ProCamera2DShake instance;

        public List<ShakePreset> ShakePresets = new List<ShakePreset>();

        internal static int ShakeCount;
        internal static ShakePreset LastShake;

        // The scene's shake component; one is made when the scene has none.
        public static ProCamera2DShake Instance
        {
            get
            {
                if (instance == null)
                    instance = FindObjectOfType<ProCamera2DShake>();
                if (instance == null)
                    instance = new GameObject("ProCamera2DShake").AddComponent<ProCamera2DShake>();
                return instance;
            }
        }

        private void Awake()
        {
            if (ShakePresets.Count == 0)
            {
                ShakePreset preset = ScriptableObject.CreateInstance<ShakePreset>();
                preset.name = "Default";
                ShakePresets.Add(preset);
            }
        }

        public void Shake(ShakePreset preset)
        {
            ShakeCount++;
            LastShake = preset;
        }
    }

    public class ShakePreset : ScriptableObject
    {
    }
}
