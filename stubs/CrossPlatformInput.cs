// Replacement for the Standard Assets CrossPlatformInputManager: keeps the virtual axes' values.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new();

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
            Engine.Log($"input: {name} axis = {value}");
        }

        /// <summary>What a controller reads; 0 for an axis never set.</summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out var value) ? value : 0;
    }
}
