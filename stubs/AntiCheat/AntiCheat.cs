// Stand-in for the Anti-Cheat Toolkit (CodeStage.AntiCheat): obscured values held plainly, ObscuredPrefs stored through PlayerPrefs.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// The value is held as a plain int here, whereas the library's ObscuredInt keeps it encrypted
    /// in memory.
    /// </summary>
    public struct ObscuredInt
    {
        private int _value;

        private ObscuredInt(int value)
        {
            _value = value;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value._value;
        }

        public override string ToString()
        {
            return _value.ToString();
        }
    }

    public sealed class ObscuredString
    {
        private readonly string _value;

        private ObscuredString(string value)
        {
            _value = value;
        }

        public static implicit operator ObscuredString(string value)
        {
            return value == null ? null : new ObscuredString(value);
        }

        public static implicit operator string(ObscuredString value)
        {
            return value == null ? null : value._value;
        }

        public override string ToString()
        {
            return _value;
        }
    }
}

namespace CodeStage.AntiCheat.Storage
{
    public static class ObscuredPrefs
    {
        /// <summary>
        /// CryptoKey is stored but never read in this stub, and values go to PlayerPrefs unchanged,
        /// unlike the library, which encrypts what ObscuredPrefs saves.
        /// </summary>
        public static string CryptoKey { get; set; }

        public static int GetInt(string key)
        {
            return PlayerPrefs.GetInt(key, 0);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public static string GetString(string key, string defaultValue)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        public static void Save()
        {
            PlayerPrefs.Save();
        }
    }
}
