/*
 * Replacement for the Anti-Cheat Toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes):
 * ObscuredInt and ObscuredFloat keep their value XOR-ed with a key in memory and convert
 * implicitly to and from int and float; ObscuredPrefs keeps its values in PlayerPrefs, with the
 * key and the value hidden the same way.
 */
using System;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	static class CryptoKey
	{
		internal static readonly int Value = new System.Random().Next(1, int.MaxValue);
	}

	public struct ObscuredInt
	{
		int key, hiddenValue;

		ObscuredInt(int value)
		{
			key = CryptoKey.Value;
			hiddenValue = value ^ key;
		}

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value.hiddenValue ^ value.key; }
		public static ObscuredInt operator ++(ObscuredInt value) { return (int)value + 1; }
		public override string ToString() { return ((int)this).ToString(); }
	}

	public struct ObscuredFloat
	{
		int key, hiddenValue;

		ObscuredFloat(float value)
		{
			key = CryptoKey.Value;
			hiddenValue = BitConverter.SingleToInt32Bits(value) ^ key;
		}

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat value) { return BitConverter.Int32BitsToSingle(value.hiddenValue ^ value.key); }
		public override string ToString() { return ((float)this).ToString(); }
	}

	public static class ObscuredPrefs
	{
		const string Secret = "ObscuredPrefs";

		static string HiddenKey(string key)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(key);
			for (int i = 0; i < bytes.Length; i++) bytes[i] ^= (byte)Secret[i % Secret.Length];
			return Convert.ToBase64String(bytes);
		}

		static int ValueKey(string key) { return key.Length * 7919 ^ 0x5A5A5A5A; }

		public static int GetInt(string key)
		{
			string hidden = HiddenKey(key);
			return PlayerPrefs.HasKey(hidden) ? PlayerPrefs.GetInt(hidden) ^ ValueKey(key) : 0;
		}

		public static void SetInt(string key, int value) { PlayerPrefs.SetInt(HiddenKey(key), value ^ ValueKey(key)); }
		public static bool GetBool(string key) { return GetInt(key) == 1; }
	}
}
