/*
 * Stores a value as a string that interleaves each of its characters with a random filler
 * character from dummy, and rebuilds it by taking every other character. baseClass does the
 * encoding. EString, ELong, EDouble and EDecimal convert to and from string around it, parsing on
 * every read.
 */
using System;
using UnityEngine;

public class L4_EVariable {

	static string[] dummy = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "q", "w", "e", "r", "t", "y", "u", "i", "o", "p", "a", "s", "d", "f", "g", "h", "j", "k", "l", "z", "x", "c", "v", "b", "n", "m" };
	static int dummyLength = dummy.Length;


	public class baseClass {

		string codedValue;

		string tempString;
		int tempLength;

		/// <summary>
		/// For example, "42" might become "4k2z": each original character is followed by one random
		/// pick, so codedValue is always twice the length of the input.
		/// </summary>
		protected void SetValue(string setValue) {
			tempString = string.Empty + setValue;
			tempLength = tempString.Length;
			codedValue = string.Empty;
			for (int i=0; i<tempLength; i++) {
				codedValue = codedValue + tempString.Substring(i, 1) + dummy[UnityEngine.Random.Range(0, dummyLength)];
			}
		}

		/// <summary>
		/// Reads the even positions 0, 2, 4 and so on; for "4k2z" those are '4' and '2', giving
		/// back "42".
		/// </summary>
		protected string GetValue() {
			tempString = string.Empty;
			tempLength = codedValue.Length / 2;
			for (int i=0; i<tempLength; i++) {
				tempString = tempString + codedValue.Substring(i*2, 1);
			}
			return tempString;
		}

		public string GetCodedValue() {
			return codedValue;
		}
	}


	public class EString : baseClass {

		public EString(string firstValue = "") {
			SetValue(firstValue);
		}

		public string Value {
			get{ return GetValue(); }
			set{ SetValue(value); }
		}
	}


	public class ELong : baseClass {

		public ELong(long firstValue = 0) {
			SetValue(string.Empty + firstValue);
		}

		public long Value {
			get{ return long.Parse(GetValue()); }
			set{ SetValue(string.Empty + value); }
		}
	}


	public class EDouble : baseClass {

		public EDouble(double firstValue = 0) {
			SetValue(string.Empty + firstValue);
		}

		public double Value {
			get{ return double.Parse(GetValue()); }
			set{ SetValue(string.Empty + value); }
		}
	}


	public class EDecimal : baseClass {

		public EDecimal(decimal firstValue = 0) {
			SetValue(string.Empty + firstValue);
		}

		public decimal Value {
			get{ return decimal.Parse(GetValue()); }
			set{ SetValue(string.Empty + value); }
		}
	}
}
