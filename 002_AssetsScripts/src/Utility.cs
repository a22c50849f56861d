using System;
using System.Globalization;

/// <summary>
/// 表格字符串转换（读表用）。空串或无法解析的值得到 0 / false。
/// </summary>
public static class Utility {
	public static int toInt(string s) {
		int result;
		int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
		return result;
	}

	public static float toFloat(string s) {
		float result;
		float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
		return result;
	}

	/// <summary>
	/// "1" or "true" (any case) is true.
	/// </summary>
	public static bool toBool(string s) {
		return s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>
	/// "1,2;3,4" with ';' and ',' gives {{1,2},{3,4}}; an empty string gives an empty array.
	/// </summary>
	public static int[][] toIntArray2(string s, char split1, char split2) {
		if (string.IsNullOrEmpty(s))
			return new int[0][];
		string[] rows = s.Split(split1);
		int[][] result = new int[rows.Length][];
		for (int i = 0; i < rows.Length; i++) {
			string[] cells = rows[i].Split(split2);
			result[i] = new int[cells.Length];
			for (int j = 0; j < cells.Length; j++)
				result[i][j] = toInt(cells[j]);
		}
		return result;
	}
}
