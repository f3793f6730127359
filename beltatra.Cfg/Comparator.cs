using System.Collections;

namespace beltatra.Cfg
{
	public static class Comparator
	{
		/// <summary>
		/// Byte-by-byte equality; null on either side or differing lengths count as unequal, even
		/// when both are null.
		/// </summary>
		public static bool CompareHash(byte[] h1, byte[] h2)
		{
			if (h1 == null || h2 == null)
			{
				return false;
			}

			if (h1.Length != h2.Length)
			{
				return false;
			}

			var ret = true;
			for (var i = 0; i < h1.Length; i++)
			{
				if (h1[i] == h2[i]) continue;

				ret = false;
				break;
			}

			return ret;
		}

		/// <summary>
		///     Convertiert arr1 und arr2 in ArrayList's, laesst dort alle Eintraege weg, die sowohl in arr1, als auch in arr2
		///     vorhanden sind. Zum Schluss werden arr1 und arr2 wieder zu arrays gemacht.
		///     arr1 = E1,E2,C1,C2,C3
		///     arr2 = E1,E2,X1,X2,X3,X4,X5
		///     werden arr1 = C1,C2,C3 und arr2= X1,X2,X3,X4,X5(Gibt false zurueck)
		/// </summary>
		/// <param name="arr1"></param>
		/// <param name="arr2"></param>
		/// <returns>true, wenn gleich, false sonst</returns>
		public static bool CompareStringArrays(ref string[] arr1, ref string[] arr2)
		{
			if (arr1 == null || arr2 == null)
			{
				return false;
			}

			for (var ii = 0; ii < arr1.Length; ii++)
			{
				for (var jj = 0; jj < arr2.Length; jj++)
				{
					if (arr1[ii] == arr2[jj])
					{
						// Null marks a matched entry for removal; null entries already in the
						// input are dropped the same way.
						arr1[ii] = arr2[jj] = null;
					}
				}
			}

			var l = new ArrayList();
			foreach (var s in arr1)
			{
				if (s != null)
				{
					l.Add(s);
				}
			}

			arr1 = (string[])l.ToArray(typeof(string));

			var l2 = new ArrayList();
			foreach (var s in arr2)
			{
				if (s != null)
				{
					l2.Add(s);
				}
			}

			arr2 = (string[])l2.ToArray(typeof(string));

			return l.Count == 0 && l2.Count == 0;
		}

		/// <summary>
		/// Case-insensitive; true as soon as any pair matches, false when either array is empty.
		/// </summary>
		public static bool FindAny(string[] toFind, string[] whereFind)
		{
			foreach (var s1f in toFind)
			{
				foreach (var whereS in whereFind)
				{
					if (string.Compare(s1f, whereS, true) == 0)
					{
						return true;
					}
				}
			}

			return false;
		}

		public static bool CompareString(this string[] whereFind, string key)
		{
			return FindAny(new[] { key }, whereFind);
		}
	}
}
