/*
 * Replay support for a Unity scene. RSxReplayFrame holds one frame of named strings, floats,
 * Vector2s, Vector3s and Quaternions and converts it to and from a compact byte layout.
 * RSxRecordPRS passes a transform's local position, rotation and scale to RSxReplaySystem each
 * frame while recording, and registers callbacks that set those values on the transform.
 * RSxLocalList reads the name, date and description header of every .rsd file under a folder, and
 * the My structs are serializable copies of the Unity vector types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace solnevo
{

	/// <summary>
	/// Holds the header fields of one .rsd file plus the file's full path.
	/// </summary>
	public class RSxListData
	{
		public string name { get; set; }
		public string date { get; set; }
		public string description { get; set; }
		public string path { get; set; }
	}

	public class RSxLocalList
	{
		public static RSxListData[] GetList(string directory)
		{
			// Searches the directory and all its subdirectories; GetFiles throws if the directory
			// does not exist.
			var list = new DirectoryInfo(directory);
			var file = list.GetFiles("*.rsd", System.IO.SearchOption.AllDirectories);
			// A single 4 KB buffer is shared by all files; each file's fields are placed at rising
			// offsets starting again from 0.
			var bytes = new byte[1024 * 4];
			List<RSxListData> list2 = new List<RSxListData>();
			foreach (var item in file)
			{
				// The header has three fields, each an Int32 byte count in machine byte order
				// followed by that many UTF-8 bytes: name, then date, then description. Example:
				// the name "ab" is 2 in bytes 0 to 3, then bytes 4 and 5, which leaves offset at 6
				// for the date's count.
				Int32 offset = 0;
				Int32 length = 4;
				var fs = item.OpenRead();
				fs.Read(bytes, offset, 4);
				length = BitConverter.ToInt32(bytes, offset);
				offset += 4;

				RSxListData data = new RSxListData();
				fs.Read(bytes, offset, length);
				data.name = Encoding.UTF8.GetString(bytes, offset, length);
				offset += length;

				fs.Read(bytes, offset, 4);
				length = BitConverter.ToInt32(bytes, offset);
				offset += 4;
				fs.Read(bytes, offset, length);
				data.date = Encoding.UTF8.GetString(bytes, offset, length);
				offset += length;

				fs.Read(bytes, offset, 4);
				length = BitConverter.ToInt32(bytes, offset);
				offset += 4;
				fs.Read(bytes, offset, length);
				data.description = Encoding.UTF8.GetString(bytes, offset, length);
				offset += length;

				// Only these three fields are read from the file; the full path is stored with
				// them.
				data.path = item.FullName;
				list2.Add(data);
				fs.Close();
			}

			return list2.ToArray();
		}
	}

	/// <summary>
	/// Records and restores one transform through RSxReplaySystem.Instance, under keys built from
	/// the GameObject's name.
	/// </summary>
	public class RSxRecordPRS : MonoBehaviour
	{
		private string _nameP;
		private string _nameR;
		private string _nameS;
		// Start is called before the first frame update
		void Start()
		{
			// Keys are the object's name plus -P, -R or -S, and both registration and AddRecord
			// use them, so objects with the same name share keys.
			_nameP = gameObject.name + "-P";
			_nameR = gameObject.name + "-R";
			_nameS = gameObject.name + "-S";
			// Position and scale callbacks take a Vector3, and the rotation callback takes a
			// Quaternion, each written to the local transform.
			RSxReplaySystem.Instance.AddCallBack(_nameP, (Vector3 v) => { transform.localPosition = v; });
			RSxReplaySystem.Instance.AddCallBack(_nameR, (Quaternion q) => { transform.localRotation = q; });
			RSxReplaySystem.Instance.AddCallBack(_nameS, (Vector3 s) => { transform.localScale = s; });
		}

		// Update is called once per frame
		void Update()
		{
			// Space starts a recording, Escape saves to the aaaa path under Application.dataPath,
			// and A loads that path and plays it.
			if (Input.GetKeyDown(KeyCode.Space))
			{
				Debug.Log("开始录像");
				RSxReplaySystem.Instance.Record("test", "xxxx", "ssssss");
			}

			if (Input.GetKeyDown(KeyCode.Escape))
			{
				Debug.Log("保存一次");
				RSxReplaySystem.Instance.Save(Application.dataPath + "/aaaa");
			}

			if(Input.GetKeyDown(KeyCode.A))
			{
				RSxReplaySystem.Instance.Load(Application.dataPath + "/aaaa");
				RSxReplaySystem.Instance.Play();
			}
			// Called every frame, but values are stored only while IsRecording is true.
			AddFrame();
		}

		void AddFrame()
		{
			if(RSxReplaySystem.Instance.IsRecording)
			{
				// Local values are stored, so they are relative to the parent transform.
				RSxReplaySystem.Instance.AddRecord(_nameP, transform.localPosition);
				RSxReplaySystem.Instance.AddRecord(_nameR, transform.localRotation);
				RSxReplaySystem.Instance.AddRecord(_nameS, transform.localScale);
			}
			
		}
	}

	/// <summary>
	/// 一帧的数据
	/// </summary>
	public class RSxReplayFrame
	{
		/// <summary>
		/// 帧编号
		/// </summary>
		public int frameCount { get; private set; }

		/// <summary>
		/// 此帧录制时间
		/// </summary>
		public float currentTime { get; private set; }

		/// <summary>
		/// Five tables keyed by name. GetData writes each table's count and each name's UTF-8
		/// length as a single byte.
		/// </summary>
		public Dictionary<string, string> events { get; private set; }
		public Dictionary<string, float> floats { get; private set; }
		public Dictionary<string, Vector2> vector2s { get; private set; }
		public Dictionary<string, Vector3> vector3s { get; private set; }
		public Dictionary<string, Quaternion> quaternions { get; private set; }

		/// <summary>
		/// 创建
		/// </summary>
		/// <param name="frameCount">帧号</param>
		/// <param name="currentTime">该帧时长</param>
		public RSxReplayFrame(int frameCount, float currentTime)
		{
			// This constructor starts with empty tables; the byte constructors and SetData replace
			// all five tables.
			this.frameCount = frameCount;
			this.currentTime = currentTime;
			events = new Dictionary<string, string>();
			floats = new Dictionary<string, float>();
			vector2s = new Dictionary<string, Vector2>();
			vector3s = new Dictionary<string, Vector3>();
			quaternions = new Dictionary<string, Quaternion>();
		}

		/// <summary>
		/// 创建
		/// </summary>
		/// <param name="data">数据</param>
		public RSxReplayFrame(byte[] data) 
		{
			SetData(data, 0);
		}

		/// <summary>
		/// 创建
		/// </summary>
		/// <param name="data">数据</param>
		/// <param name="offset">数据偏移</param>
		public RSxReplayFrame(byte[] data, int offset)
		{
			SetData(data, offset);
		}

		/// <summary>
		/// 设置数据
		/// </summary>
		/// <param name="data">数据</param>
		/// <param name="offset">数据偏移</param>
		public void SetData(byte[] data, int offset)
		{
			// Reads the layout that GetData writes: Int32 frame number, float time, then five
			// sections in the order events, floats, Vector2s, Vector3s, Quaternions. Each section
			// is a count byte followed by entries of a name-length byte, the UTF-8 name and the
			// value. The offset stays local, so the caller is not told how many bytes were used.
			frameCount = BitConverter.ToInt32(data, offset); offset += 4;
			currentTime = BitConverter.ToSingle(data, offset); offset += 4;
			events = new Dictionary<string, string>();
			floats = new Dictionary<string, float>();
			vector2s = new Dictionary<string, Vector2>();
			vector3s = new Dictionary<string, Vector3>();
			quaternions = new Dictionary<string, Quaternion>();

			Byte counter;
			// A count byte allows at most 255 entries, and 0 leaves the table empty.
			counter = data[offset]; offset += 1;
			for (Int32 i = 0; i < counter; ++i)
			{
				// Event values are also strings, each with its own length byte.
				var lenght = data[offset]; offset += 1;
				var name = Encoding.UTF8.GetString(data, offset, lenght); offset += lenght;
				lenght = data[offset]; offset += 1;
				var item = Encoding.UTF8.GetString(data, offset, lenght); offset += lenght;
				events.Add(name, item);
			}

			counter = data[offset]; offset += 1;
			for (Int32 i = 0; i < counter; ++i)
			{
				var lenght = data[offset]; offset += 1;
				var name = Encoding.UTF8.GetString(data, offset, lenght); offset += lenght;
				// A float takes 4 bytes, so a Vector2 takes 8 and a Vector3 12, in component
				// order.
				var item = BitConverter.ToSingle(data, offset); offset += 4;
				floats.Add(name, item);
			}

			counter = data[offset]; offset += 1;
			for (Int32 i = 0; i < counter; ++i)
			{
				var lenght = data[offset]; offset += 1;
				var name = Encoding.UTF8.GetString(data, offset, lenght); offset += lenght;
				var x = BitConverter.ToSingle(data, offset); offset += 4;
				var y = BitConverter.ToSingle(data, offset); offset += 4;
				var item = new Vector2(x, y);
				vector2s.Add(name, item);
			}

			counter = data[offset]; offset += 1;
			for (Int32 i = 0; i < counter; ++i)
			{
				var lenght = data[offset]; offset += 1;
				var name = Encoding.UTF8.GetString(data, offset, lenght); offset += lenght;
				var x = BitConverter.ToSingle(data, offset); offset += 4;
				var y = BitConverter.ToSingle(data, offset); offset += 4;
				var z = BitConverter.ToSingle(data, offset); offset += 4;
				var item = new Vector3(x, y, z);
				vector3s.Add(name, item);
			}

			// A Quaternion takes 16 bytes in x, y, z, w order.
			counter = data[offset]; offset += 1;
			for (Int32 i = 0; i < counter; ++i)
			{
				var lenght = data[offset]; offset += 1;
				var name = Encoding.UTF8.GetString(data, offset, lenght); offset += lenght;
				var x = BitConverter.ToSingle(data, offset); offset += 4;
				var y = BitConverter.ToSingle(data, offset); offset += 4;
				var z = BitConverter.ToSingle(data, offset); offset += 4;
				var w = BitConverter.ToSingle(data, offset); offset += 4;
				var item = new Quaternion(x, y, z, w);
				quaternions.Add(name, item);
			}
		} 

		/// <summary>
		/// 获取数据
		/// </summary>
		/// <returns></returns>
		public byte[] GetData()
		{
			// Convert.ToByte throws OverflowException when a table has more than 255 entries or a
			// name or event value exceeds 255 UTF-8 bytes. Example: a frame holding only a Vector3
			// named "P" takes 8 header bytes, 5 count bytes, 1 length byte, 1 name byte and 12
			// float bytes, 27 bytes in all.
			List<byte> list = new List<byte>();
			list.AddRange(BitConverter.GetBytes(frameCount));
			list.AddRange(BitConverter.GetBytes(currentTime));

			list.Add(Convert.ToByte(events.Count));
			foreach (var item in events)
			{
				// The variable holds the encoded bytes; their count is written first, then the
				// bytes themselves.
				var lenght = Encoding.UTF8.GetBytes(item.Key);
				list.Add(Convert.ToByte(lenght.Length));
				list.AddRange(lenght);
				lenght = Encoding.UTF8.GetBytes(item.Value);
				list.Add(Convert.ToByte(lenght.Length));
				list.AddRange(lenght);
			}

			list.Add(Convert.ToByte(floats.Count));
			// Entries are written in dictionary enumeration order, and SetData reads them back
			// into the same names and values.
			foreach (var item in floats)
			{
				var lenght = Encoding.UTF8.GetBytes(item.Key);
				list.Add(Convert.ToByte(lenght.Length));
				list.AddRange(lenght);
				list.AddRange(BitConverter.GetBytes(item.Value));
			}

			list.Add(Convert.ToByte(vector2s.Count));
			foreach (var item in vector2s)
			{
				var lenght = Encoding.UTF8.GetBytes(item.Key);
				list.Add(Convert.ToByte(lenght.Length));
				list.AddRange(lenght);
				list.AddRange(BitConverter.GetBytes(item.Value.x));
				list.AddRange(BitConverter.GetBytes(item.Value.y));
			}

			list.Add(Convert.ToByte(vector3s.Count));
			foreach (var item in vector3s)
			{
				var lenght = Encoding.UTF8.GetBytes(item.Key);
				list.Add(Convert.ToByte(lenght.Length));
				list.AddRange(lenght);
				list.AddRange(BitConverter.GetBytes(item.Value.x));
				list.AddRange(BitConverter.GetBytes(item.Value.y));
				list.AddRange(BitConverter.GetBytes(item.Value.z));
			}

			list.Add(Convert.ToByte(quaternions.Count));
			foreach (var item in quaternions)
			{
				var lenght = Encoding.UTF8.GetBytes(item.Key);
				list.Add(Convert.ToByte(lenght.Length));
				list.AddRange(lenght);
				list.AddRange(BitConverter.GetBytes(item.Value.x));
				list.AddRange(BitConverter.GetBytes(item.Value.y));
				list.AddRange(BitConverter.GetBytes(item.Value.z));
				list.AddRange(BitConverter.GetBytes(item.Value.w));
			}

			return list.ToArray();


		}

		/// <summary>
		/// Lets a byte array be used as a frame, parsed from offset 0.
		/// </summary>
		public static implicit operator RSxReplayFrame(byte[] data)
		{
			return new RSxReplayFrame(data);
		}

		/// <summary>
		/// Turns a frame back into bytes through GetData.
		/// </summary>
		public static implicit operator byte[](RSxReplayFrame fream)
		{
			return fream.GetData();
		}
	}

	/// <summary>
	/// Serializable copy of Vector2, with implicit conversion both ways that copies each component.
	/// </summary>
	[Serializable]
	public struct MyVector2 
	{
		public float x;
		public float y;
		public MyVector2(float x, float y) { this.x = x; this.y = y; }

		public static implicit operator MyVector2(Vector2 v)
		{
			return new MyVector2(v.x, v.y);
		}

		public static implicit operator Vector2(MyVector2 v)
		{
			return new Vector2(v.x, v.y);
		}
	}

	/// <summary>
	/// Serializable copy of Vector3, with implicit conversion both ways.
	/// </summary>
	[Serializable]
	public struct MyVector3
	{
		public float x;
		public float y;
		public float z;
		public MyVector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static implicit operator MyVector3(Vector3 v)
		{
			return new MyVector3(v.x, v.y, v.z);
		}

		public static implicit operator Vector3(MyVector3 v)
		{
			return new Vector3(v.x, v.y, v.z);
		}
	}

	/// <summary>
	/// Serializable copy of Quaternion including w; neither conversion normalises the values.
	/// </summary>
	[Serializable]
	public struct MyQuaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public MyQuaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static implicit operator MyQuaternion(Quaternion v)
		{
			return new MyQuaternion(v.x, v.y, v.z, v.w);
		}

		public static implicit operator Quaternion(MyQuaternion v)
		{
			return new Quaternion(v.x, v.y, v.z, v.w);
		}
	}


}
