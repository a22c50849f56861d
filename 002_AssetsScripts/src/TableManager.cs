/*
 * Loads XML data tables from Resources into one Hashtable per row type, keyed by row id. It also
 * builds a per-type index from each TableIndexKey field's attribute value to the rows holding it.
 * parse must run for a type before get, GetCount or GetResultList return its rows. Each type loads
 * only once, tracked by its name in CacheDic.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System;
using UnityEngine;
using System.Linq;
using Assets.Scripts.Core.UI;

/// <summary>
/// 数据表格管理
/// </summary>
public class TableManager : AlwaySingle<TableManager>
{
	/// 所有表格的索引
	Hashtable all;

	/// <summary>
	/// 所有搜索缓存（二级字典：存储字段对应的搜索值）
	/// </summary>
	Dictionary<string, Dictionary<string ,Dictionary<string,List<ObjectTable>>>> CacheDic= new Dictionary<string, Dictionary<string, Dictionary<string,  List<ObjectTable>>>>();//第一个string是table的类型


	/// 用于加载的xml
	XmlDocument xml;

	/// <summary>
	/// 加载异步所有表格的计数器
	/// </summary>
	int _loadAllCount = 0;

	/// <summary>
	/// 异步加载所有表格的回调
	/// </summary>
	Action _loadAllFinish = null;

	protected override void Init()
	{
		xml = new XmlDocument();
		all = new Hashtable();
	}
	protected override void OnReset()
	{
	}

	public void LoadAll(Action finish)
	{
		parse<CareerChapterTable>(E.PATH_DATA + "CareerChapter_fs_tbl", "nIndex");
		// The finish callback is stored after the synchronous parse and checked at once; with the
		// pending counter at 0 it runs immediately.
		_loadAllFinish = finish;
		VerifyLoadAllFinish();
	}

	void parseAsync<T>(string file, string idName = null) where T : ObjectTable, new()
	{
		_loadAllCount++;

		// A type already loaded counts as done, so the counter increment is undone and the finish
		// check runs again.
		if (CacheDic.ContainsKey(typeof(T).ToString()))
		{
			_loadAllCount--;
			VerifyLoadAllFinish();
			return;
		}
	}

	/// <summary>
	/// 验证一遍直接的回调是否需要调用
	/// </summary>
	private void VerifyLoadAllFinish()
	{
		if (_loadAllCount == 0 && _loadAllFinish != null)
		{
			_loadAllFinish();
			// Clearing the callback makes it fire at most once per LoadAll.
			_loadAllFinish = null;
		}
	}

	public void parse<T>(string file, string idName = null) where T : ObjectTable, new()
	{
		if (CacheDic.ContainsKey(typeof(T).ToString()))
			return;

		Hashtable table = new Hashtable();

		TextAsset ta = Resources.Load<TextAsset>(file);

		xml.LoadXml(ta.text);

		List<TableIndexKey> fieldNamesCache = null;

		foreach (XmlNode node in xml.DocumentElement.ChildNodes)
		{
			if (node is XmlElement == false)
				continue;
			XmlElement e = node as XmlElement;
			// Rows with deleted="1" are left out of both the table and the index.
			if (e.i("deleted") == 1)
				continue;
			T to = new T();
			to.parse(e, idName);
			if (fieldNamesCache == null)
			{
				fieldNamesCache = to.GetCacheFieldsNames();
			}

			// Rows sharing an id overwrite one another, so the last such row in the file wins.
			table[to.id] = to;
		}

		// A file with no usable rows still registers the type, with no index fields. GetResultList
		// then reports the field, not the type, as unregistered.
		if (fieldNamesCache == null)
			fieldNamesCache = new List<TableIndexKey>();

		all[typeof(T)] = table;
		PreCacheSearchDic<T>(table, fieldNamesCache);
	}

	public Hashtable getTable<T>() where T : ObjectTable
	{
		return all[typeof(T)] as Hashtable;
	}

	public List<T> HashToList<T>([JetBrains.Annotations.NotNull] Hashtable hash)
	{
		if (hash == null) throw new ArgumentNullException("hash");
		return hash.Cast<DictionaryEntry>().Select(dic => (T)dic.Value).ToList();
	}

	/// <summary>
	/// 取出表格的对应数据
	/// </summary>
	public T get<T>(int id) where T : ObjectTable
	{
		// The Hashtable indexer returns null for a missing key, so an unloaded type and an unknown
		// id both give null.
		var table = all[typeof(T)] as Hashtable;
		if (table != null)
			return table[id] as T;
		return null;
	}

	/// <summary>
	/// 取出表格的所有数据的数量
	/// </summary>
	public int GetCount<T>() where T : ObjectTable
	{
		var table = all[typeof(T)] as Hashtable;
		if (table != null)
			return table.Count;
		return 0;
	}

	/// <summary>
	/// 获取限定字段一定值的所有“表格对象”
	/// </summary>
	public List<T> GetResultList<T>(TableIndexKey field, string value) where T : ObjectTable
	{
		// An unregistered type or field logs and returns null, while a known field with no
		// matching value returns an empty list. Matches are copied into a new list.
		if (!CacheDic.ContainsKey(typeof(T).ToString()))
		{
			Debug.LogError($"{typeof(T).ToString()}未注册！");
			return null;
		}
		if(!CacheDic[typeof(T).ToString()].ContainsKey(field.Key))
		{
			Debug.LogError($"字段：{field}未注册！");
			return null;
		}
		if(!CacheDic[typeof(T).ToString()][field.Key].ContainsKey(value))
		{
			return new List<T>();
		}
		var ObjectTables =CacheDic[typeof(T).ToString()][field.Key][value];
		List<T> tList = new List<T>();
		for(int i=0;i<ObjectTables.Count;i++)
		{
			tList.Add(ObjectTables[i] as T);
		}
		return tList;
	}

	/// <summary>
	/// 预缓存搜索Dictionary
	/// </summary>
	/// <param name="table">表格</param>
	/// <param name="fields">需要预缓存的字段</param>
	/// <typeparam name="T"></typeparam>
	private void PreCacheSearchDic<T>(Hashtable table,List<TableIndexKey> fields) where T : ObjectTable
	{
		///只加一次
		Dictionary<string, Dictionary<string, List<ObjectTable>>> cacheSecondDic = new Dictionary<string, Dictionary<string, List<ObjectTable>>>();
		CacheDic.Add(typeof(T).ToString(), cacheSecondDic);

		///遍历需要预加载的字段
		for (int i=0;i<fields.Count;i++)
		{
			var field = fields[i];
			Dictionary<string, List<ObjectTable>> cacheThirdDic = new Dictionary<string, List<ObjectTable>>();
			cacheSecondDic.Add(field.Key, cacheThirdDic);
		}
		int d=0;
		///遍历所有表格对象
		foreach (DictionaryEntry item in table)
		{
			d++;
			T TableItemRate = item.Value as T;
			///遍历所有表格的需要预加载的字段
			for (int j =0; j<fields.Count; j++)
			{
				var field = fields[j];
				// Values are raw attribute strings, so rows missing the attribute group under the
				// empty string, and "01" and "1" are different keys.
				string value = TableItemRate.getValue(field.Key);

				if(value=="nSmallTypeId")
				{
					Debug.LogError("");
				}

				var ResultDic = cacheSecondDic[field.Key];
				if (!ResultDic.ContainsKey(value))
				{
					List<ObjectTable> tObjList = new List<ObjectTable>();
					ResultDic.Add(value, tObjList);
					tObjList.Add(TableItemRate);
				}
				else
				{
					ResultDic[value].Add(TableItemRate);
				}
			}
		}
	}
}
