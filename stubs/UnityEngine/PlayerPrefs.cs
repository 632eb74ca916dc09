// Stand-in for Unity's PlayerPrefs (UnityEngine), kept in a file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private const string FileName = "playerprefs.txt";

		private static readonly object mLock = new object();
		private static Dictionary<string, object> mValues;
		private static string mLoadedFrom;

		public static int GetInt(string pKey)
		{
			return GetInt(pKey, 0);
		}

		public static int GetInt(string pKey, int pDefaultValue)
		{
			object lValue = Find(pKey);
			return lValue is int ? (int)lValue : pDefaultValue;
		}

		public static float GetFloat(string pKey)
		{
			return GetFloat(pKey, 0f);
		}

		public static float GetFloat(string pKey, float pDefaultValue)
		{
			object lValue = Find(pKey);
			return lValue is float ? (float)lValue : pDefaultValue;
		}

		public static string GetString(string pKey)
		{
			return GetString(pKey, "");
		}

		public static string GetString(string pKey, string pDefaultValue)
		{
			object lValue = Find(pKey);
			return lValue is string ? (string)lValue : pDefaultValue;
		}

		public static void SetInt(string pKey, int pValue)
		{
			Store(pKey, pValue);
		}

		public static void SetFloat(string pKey, float pValue)
		{
			Store(pKey, pValue);
		}

		public static void SetString(string pKey, string pValue)
		{
			Store(pKey, pValue ?? "");
		}

		public static bool HasKey(string pKey)
		{
			return Find(pKey) != null;
		}

		public static void Save()
		{
			lock (mLock)
			{
				Values();
				Write();
			}
		}

		private static object Find(string pKey)
		{
			lock (mLock)
			{
				object lValue;
				return Values().TryGetValue(pKey ?? "", out lValue) ? lValue : null;
			}
		}

		private static void Store(string pKey, object pValue)
		{
			lock (mLock)
			{
				Values()[pKey ?? ""] = pValue;
				// In this stub, every Set writes the whole file at once, whereas Unity keeps
				// changes in memory and writes them on Save or when the application quits.
				Write();
			}
		}

		private static string FilePath()
		{
			return Path.Combine(Application.persistentDataPath, FileName);
		}

		private static Dictionary<string, object> Values()
		{
			string lPath = FilePath();
			// In this stub, values reload from disk whenever Application.persistentDataPath
			// changes, unlike Unity's PlayerPrefs, whose storage does not depend on that path.
			if (mValues == null || mLoadedFrom != lPath)
			{
				mValues = Read(lPath);
				mLoadedFrom = lPath;
			}
			return mValues;
		}

		private static Dictionary<string, object> Read(string pPath)
		{
			Dictionary<string, object> lValues = new Dictionary<string, object>();
			if (!File.Exists(pPath))
				return lValues;
			foreach (string lLine in File.ReadAllLines(pPath, Encoding.UTF8))
			{
				string[] lParts = lLine.Split('\t');
				if (lParts.Length != 3)
					continue;
				string lKey = Unescape(lParts[0]);
				string lText = Unescape(lParts[2]);
				int lInt;
				float lFloat;
				switch (lParts[1])
				{
				case "int":
					if (int.TryParse(lText, NumberStyles.Integer, CultureInfo.InvariantCulture, out lInt))
						lValues[lKey] = lInt;
					break;
				case "float":
					if (float.TryParse(lText, NumberStyles.Float, CultureInfo.InvariantCulture, out lFloat))
						lValues[lKey] = lFloat;
					break;
				case "string":
					lValues[lKey] = lText;
					break;
				}
			}
			return lValues;
		}

		private static void Write()
		{
			List<string> lKeys = new List<string>(mValues.Keys);
			lKeys.Sort(StringComparer.Ordinal);
			StringBuilder lText = new StringBuilder();
			foreach (string lKey in lKeys)
			{
				object lValue = mValues[lKey];
				string lType;
				string lValueText;
				if (lValue is int)
				{
					lType = "int";
					lValueText = ((int)lValue).ToString(CultureInfo.InvariantCulture);
				}
				else if (lValue is float)
				{
					lType = "float";
					lValueText = ((float)lValue).ToString("R", CultureInfo.InvariantCulture);
				}
				else
				{
					lType = "string";
					lValueText = (string)lValue;
				}
				lText.Append(Escape(lKey)).Append('\t').Append(lType).Append('\t').Append(Escape(lValueText)).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(mLoadedFrom));
			string lTemp = mLoadedFrom + ".tmp";
			File.WriteAllText(lTemp, lText.ToString(), new UTF8Encoding(false));
			File.Move(lTemp, mLoadedFrom, true);
		}

		private static string Escape(string pText)
		{
			StringBuilder lResult = new StringBuilder(pText.Length);
			foreach (char c in pText)
			{
				switch (c)
				{
				case '\\':
					lResult.Append("\\\\");
					break;
				case '\t':
					lResult.Append("\\t");
					break;
				case '\n':
					lResult.Append("\\n");
					break;
				case '\r':
					lResult.Append("\\r");
					break;
				default:
					lResult.Append(c);
					break;
				}
			}
			return lResult.ToString();
		}

		private static string Unescape(string pText)
		{
			StringBuilder lResult = new StringBuilder(pText.Length);
			for (int i = 0; i < pText.Length; i++)
			{
				char c = pText[i];
				if (c != '\\' || i + 1 >= pText.Length)
				{
					lResult.Append(c);
					continue;
				}
				i++;
				switch (pText[i])
				{
				case 't':
					lResult.Append('\t');
					break;
				case 'n':
					lResult.Append('\n');
					break;
				case 'r':
					lResult.Append('\r');
					break;
				default:
					lResult.Append(pText[i]);
					break;
				}
			}
			return lResult.ToString();
		}
	}
}
