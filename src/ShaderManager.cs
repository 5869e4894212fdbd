/*
 * Looks up the toon shader once and caches one shader property ID per ShaderProperties member, so
 * callers index a table instead of hashing names.
 */
using System;
using UnityEngine;

public static class ShaderManager {
    public static readonly Shader SHADER_TOON;
    private static int[] _shaderProperties;

    static ShaderManager() {
        SHADER_TOON = Shader.Find("Custom/Mobile/Toon-Mobile");
        _shaderProperties = new int[Enum.GetNames(typeof (ShaderProperties)).Length];
        for (int i = 0; i < _shaderProperties.Length; ++i) {
            // Each index is cast back to the enum, so values must run from 0 upward; a member
            // named Tint would look up "_Tint".
            _shaderProperties[i] = Shader.PropertyToID(string.Format("_{0}", (ShaderProperties) i));
        }
    }

    public static int GetShaderProperty(ShaderProperties property) {
        return _shaderProperties[(int) property];
    }
}
