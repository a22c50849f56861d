/*
 * Base for one parsed row of a data table. It keeps the row's XML, reads its id, and records the
 * TableIndexKey fields that TableManager indexes rows by.
 */
using System.Collections.Generic;

/// <summary>
/// 表格对象基类
/// </summary>
public class ObjectTable
{
    /// <summary>
    /// 对象的ID
    /// </summary>
    public int id;
	/// <summary>
	/// 缓存的xml
	/// </summary>
	public System.Xml.XmlElement XmlCache;


	public virtual void parse(System.Xml.XmlElement e, string idName)
    {
		XmlCache = e;
		if (idName == null)
		{
			id = e.i("nShowIndex");
		}
		else
		{
			id = e.i(idName);
		}

		string objectName = base.GetType().ToString();
		// Reflection runs only for the first row of each concrete type. Keys are read from this
		// instance, so subclasses must set them in field initializers, and the cached list is
		// shared by every row of that type.
		if (!_cacheKeys.ContainsKey(objectName))
		{
			List<TableIndexKey> temp = new List<TableIndexKey>();
			System.Reflection.FieldInfo[] allf = base.GetType().GetFields();
			for (int i = 0, count = allf.Length; i < count; i++)
			{
				var je = allf[i];

				if (je.FieldType.ToString() == $"{nameof(TableIndexKey)}")
				{
					var tempObj = je.GetValue(this);
					var key = tempObj as TableIndexKey;
					temp.Add(key);
				}
			}
			_cacheKeys.Add(objectName, temp);
		}
	}

	public string getValue(string name)
	{
		return XmlCache.s(name);
	}

	/// <summary>
	/// 子类不能重复搜索字段（_cacheKeys），只能根据自身类型对应起来
	/// </summary>
	public virtual List<TableIndexKey> GetCacheFieldsNames()
	{
		// Throws KeyNotFoundException if no row of this type has been parsed yet.
		return _cacheKeys[base.GetType().ToString()];
	}
	private static Dictionary<string, List<TableIndexKey>> _cacheKeys = new Dictionary<string, List<TableIndexKey>>();
}

public class TableIndexKey
{
	/// <summary>
	/// key 必须和字段名对应
	/// </summary>

	string _key;
	public string Key
	{
		get
		{
			return _key;
		}
	}

	public TableIndexKey(string key)
	{
		_key = key;
	}
}
