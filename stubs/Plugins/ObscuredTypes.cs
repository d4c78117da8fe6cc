// Stand-in for Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes): the obscured types keep their value XOR-ed
// with a random key in memory; ObscuredPrefs saves values encoded through PlayerPrefs.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt
	{
		static System.Random random = new System.Random();
		int key, hidden;

		public ObscuredInt (int value)
		{
			key = random.Next();
			hidden = value ^ key;
		}

		public static implicit operator ObscuredInt (int value) { return new ObscuredInt(value); }
		public static implicit operator int (ObscuredInt value) { return value.hidden ^ value.key; }
		public static ObscuredInt operator ++ (ObscuredInt value) { return value + 1; }
		public static ObscuredInt operator -- (ObscuredInt value) { return value - 1; }
		public override string ToString () { return ((int)this).ToString(); }
	}

	public struct ObscuredFloat
	{
		ObscuredInt bits;

		public static implicit operator ObscuredFloat (float value) { return new ObscuredFloat { bits = BitConverter.SingleToInt32Bits(value) }; }
		public static implicit operator float (ObscuredFloat value) { return BitConverter.Int32BitsToSingle(value.bits); }
		public override string ToString () { return ((float)this).ToString(); }
	}

	public struct ObscuredString
	{
		string hidden;

		static string Xor (string value) { return value == null ? null : new string(value.Select(c => (char)(c ^ 0x5A)).ToArray()); }
		public static implicit operator ObscuredString (string value) { return new ObscuredString { hidden = Xor(value) }; }
		public static implicit operator string (ObscuredString value) { return Xor(value.hidden); }
		public override string ToString () { return this; }
	}

	public static class ObscuredPrefs
	{
		public static void SetInt (string key, int value) { SetString(key, value.ToString()); }
		public static void SetFloat (string key, float value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }

		public static int GetInt (string key)
		{
			string value = GetString(key);
			return value == "" ? 0 : int.Parse(value);
		}

		public static float GetFloat (string key, float defaultValue = 0)
		{
			string value = GetString(key);
			return value == "" ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
		}

		public static void SetString (string key, string value)
		{
			PlayerPrefs.SetString(key, Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(value))));
		}

		public static string GetString (string key)
		{
			return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(PlayerPrefs.GetString(key))));
		}

		static byte[] Xor (byte[] bytes)
		{
			for (int i = 0; i < bytes.Length; i++)
				bytes[i] ^= 0x5A;
			return bytes;
		}
	}
}
