/*
 * Extension methods used across the game: finding children and their components, adding a
 * component only when absent, setting text alpha, reading typed attributes and arrays from XML
 * table rows, dictionary lookup with a default, list shuffling and copying, and a point test for
 * UI rects. ObjectTable.parse and TableManager use the XmlElement readers to turn attribute
 * strings into ids and index values.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// 这个类定义一些扩建的通用方法
/// 如果有的方法只属于某个类，请重新申明一个静态类，并把此类中的方法移到新类中
/// </summary>
public static class Extensions {
	// 这里的方法按类型决定放在修改的那个类上，方面通用查找，具体的分类在下一个部分（###以下的部分）。

	//###################
	//Transform Extensions
	//###################
	public static void resetLocal(this Transform t) {
		// Local values are relative to the parent, so this puts the object at the parent's origin
		// with no extra rotation and unit scale.
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
	}

	public static void setActive(this Transform t, bool v) {
		t.gameObject.SetActive(v);
	}

	public static GameObject child(this GameObject go, string path) {
		// Transform.Find accepts a slash-separated path such as "Panel/Button" below this object.
		// A missing child yields null, not an exception.
		Transform trans = go.transform.Find(path);
		if (trans == null)
			return null;
		return trans.gameObject;
	}

	public static T child<T>(this GameObject go, string path) where T : Component {
		GameObject childGo = child(go, path);
		if (childGo == null)
			return null;
		return childGo.GetComponent<T>();
	}

	//###################
	//GameObject Extensions
	//###################
	public static T comp<T>(this GameObject go) where T : Component {
		return go.GetComponent<T>();
	}

	public static T addOnce<T>(this GameObject go) where T : Component {
		// Looking up before adding stops repeated calls from stacking duplicate components; a
		// second call returns the instance the first one added.
		T comp = go.GetComponent<T>();
		if (comp == null) {
			comp = go.AddComponent<T>();
		}

		return comp;
	}

	public static T addOnce<T>(this Transform t) where T : Component {
		return addOnce<T>(t.gameObject);
	}

	public static T addOnce<T>(this MonoBehaviour m) where T : Component {
		return addOnce<T>(m.gameObject);
	}

	public static Component addOnce(this GameObject go, Type type) {
		Component comp = go.GetComponent(type);
		if (comp == null) {
			comp = go.AddComponent(type);
		}

		return comp;
	}

	public static Component addOnce(this Transform t, Type type) {
		return addOnce(t.gameObject, type);
	}

	public static void alpha(this Text text, float a) {
		// Color is a struct, so the copy is edited and then assigned back; setting text.color.a
		// directly would not compile.
		Color c = text.color;
		c.a = a;
		text.color = c;
	}

	public static RectTransform childRect(this Transform t, int index) {
		// The as cast yields null if the child has a plain Transform. GetChild throws for an index
		// outside 0 to childCount - 1.
		return t.GetChild(index) as RectTransform;
	}

	public static RectTransform childRect(this GameObject go, string path) {
		return go.transform.Find(path) as RectTransform;
	}

	public static GameObject child(this Transform t, int index) {
		return t.GetChild(index).gameObject;
	}

	public static T child<T>(this Transform t, int index) where T : Component {
		return t.GetChild(index).GetComponent<T>();
	}

	public static void children(this GameObject go, List<GameObject> result) {
		children(go.transform, result);
	}

	public static void children(this Transform t, List<GameObject> result) {
		// Appends only direct children, in sibling order, and never clears result. Calling it
		// twice on a parent with 3 children leaves 6 entries.
		int count = t.childCount;
		for (int i = 0; i < count; i++) {
			result.Add(child(t, i));
		}
	}

	public static void children<T>(this GameObject go, List<T> result) where T : Component {
		children<T>(go.transform, result);
	}

	public static void children<T>(this Transform t, List<T> result) where T : Component {
		int count = t.childCount;
		for (int i = 0; i < count; i++) {
			// A child without a T still adds an entry, null, so result always grows by exactly
			// childCount.
			result.Add(child<T>(t, i));
		}
	}

	//###################
	//XmlElement读表Extensions
	//###################
	#region 读表

	public static int i(this XmlElement e, string name) {
		return Utility.toInt(e.GetAttribute(name));
	}

	public static float f(this XmlElement e, string name) {
		return Utility.toFloat(e.GetAttribute(name));
	}

	public static bool b(this XmlElement e, string name) {
		return Utility.toBool(e.GetAttribute(name));
	}

	public static string s(this XmlElement e, string name) {
		return e.GetAttribute(name);
	}

	public static int[] intArr(this XmlElement e, string name, char c) {
		// An empty or missing attribute splits into one empty string, giving a one-element array.
		// "1|2|3" split on '|' gives {1, 2, 3}.
		string[] strArr = e.s(name).Split(c);
		int[] result = new int[strArr.Length];
		for (int i = 0, count = strArr.Length; i < count; i++) {
			result[i] = Utility.toInt(strArr[i]);
		}
		return result;
	}

	public static float[] floatArr(this XmlElement e, string name, char c) {
		string[] strArr = e.s(name).Split(c);
		float[] result = new float[strArr.Length];
		for (int i = 0, count = strArr.Length; i < count; i++) {
			result[i] = Utility.toFloat(strArr[i]);
		}
		return result;
	}

	public static int[][] intArr2(this XmlElement e, string name, char split1, char split2) {
		return Utility.toIntArray2(e.s(name), split1, split2);
	}

	public static void vector3(this XmlElement e, string name, out Vector3 result) {
		string v = e.GetAttribute(name);
		// Expects "x,y,z" such as "1,2.5,0". An empty or missing attribute gives Vector3.zero,
		// while fewer than three parts throws IndexOutOfRangeException.
		if (string.IsNullOrEmpty(v)) {
			result = Vector3.zero;
			return;
		}
		string[] strs = v.Split(',');
		result.x = Utility.toFloat(strs[0]);
		result.y = Utility.toFloat(strs[1]);
		result.z = Utility.toFloat(strs[2]);
	}

	public static Vector3[] vector3Array(this XmlElement e, string name) {
		Vector3[] result = null;
		string v = e.GetAttribute(name);
		if (string.IsNullOrEmpty(v)) {
			result = new Vector3[0];
			return result;
		}
		// Vectors are separated by '#' and components by ','. "0,0,0#1,2,3" gives two vectors, and
		// an empty attribute gives an empty array, not null.
		string[] strs = v.Split('#');
		result = new Vector3[strs.Length];
		for (int i = 0; i < strs.Length; i++) {
			string[] strsSmall = strs[i].Split(',');
			result[i] = new Vector3(Utility.toFloat(strsSmall[0]), Utility.toFloat(strsSmall[1]), Utility.toFloat(strsSmall[2]));
		}
		return result;
	}

	#endregion

	//###################
	//Dictionary Extensions
	//###################
	/// <summary>
	/// C# 词典不会再Key不存在时返回null，所以要加Get方法。
	/// </summary>
	public static T get<K, T>(this Dictionary<K, T> dictionary, K k) {
		T result;
		// TryGetValue leaves result as default(T) on a miss, so a missing key yields null for
		// reference types and 0 for int.
		dictionary.TryGetValue(k, out result);
		return result;
	}
	
	//###################
	//类成员包含查询Extensions
	//###################
	/// <summary>
	/// 打乱顺序
	/// </summary>
	public static void shuffle<T>(this List<T> list) {
		List<T> cloneList = new List<T>();
		cloneList.AddRange(list);
		int count = cloneList.Count;
		for (int d = 0; d < count; d++) {
			// Random.Range with int arguments excludes its maximum, so index stays inside the
			// shrinking copy. With 3 items it picks from 3, then 2, then 1, placing each original
			// entry exactly once.
			int index = UnityEngine.Random.Range(0, cloneList.Count);

			list[d] = cloneList[index];

			cloneList.RemoveAt(index);
		}
	}

	public static List<T> toList<T>(this ICollection<T> s) {
		int count = s.Count;
		List<T> result = new List<T>();
		var enu = s.GetEnumerator();
		for (int i = 0; i < count; i++) {
			enu.MoveNext();
			result.Add(enu.Current);
		}
		return result;
	}

	/// <summary>
	/// 把词典的所有Value转成list
	/// </summary>
	public static List<V> toList<K, V>(this Dictionary<K, V> s) {
		List<V> result = new List<V>();
		foreach (V item in s.Values) {
			result.Add(item);
		}
		return result;
	}

	//有几个位置不太适合，但不影响
	public static bool Contain(this GameObject go, Vector2 pos)
	{
		RectTransform rt = go.transform as RectTransform;
		// rect is relative to the pivot: for width 100 and pivot x 0.5, x starts at -50. Adding
		// position x 200 gives the span 150 to 250; scale and rotation are not applied.
		var rect = new Rect(rt.rect);
		rect.x += rt.position.x;
		rect.y += rt.position.y;
		return rect.Contains(pos);
	}
}
