// Stands in for Easy Save 2's ES2Reader: reads back, in the same order, what ES2Writer wrote.
// reader is the underlying binary stream, for user types that read plain values themselves.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

public class ES2Reader
{
	public BinaryReader reader;
	readonly List<object> objects = new List<object>();

	internal ES2Reader(Stream stream)
	{
		reader = new BinaryReader(stream, Encoding.UTF8, true);
	}

	public T Read<T>()
	{
		return (T)ReadValue(typeof(T));
	}

	public T[] ReadArray<T>()
	{
		int count = reader.ReadInt32();
		if (count < 0)
			return null;
		T[] array = new T[count];
		for (int i = 0; i < count; i++)
			array[i] = Read<T>();
		return array;
	}

	public List<T> ReadList<T>()
	{
		int count = reader.ReadInt32();
		if (count < 0)
			return null;
		List<T> list = new List<T>(count);
		for (int i = 0; i < count; i++)
			list.Add(Read<T>());
		return list;
	}

	public Dictionary<TKey, TValue> ReadDictionary<TKey, TValue>()
	{
		int count = reader.ReadInt32();
		if (count < 0)
			return null;
		Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>(count);
		for (int i = 0; i < count; i++)
		{
			TKey key = Read<TKey>();
			dictionary[key] = Read<TValue>();
		}
		return dictionary;
	}

	internal object ReadValue(Type type)
	{
		ES2Type es2Type = ES2Format.UserType(type);
		if (es2Type != null)
		{
			if (!type.IsValueType && !reader.ReadBoolean())
				return null;
			return es2Type.Read(this);
		}
		if (ES2Format.IsPlain(type))
			return ReadPlain(type);
		if (type.IsValueType && Nullable.GetUnderlyingType(type) == null)
			return ReadContent(type);
		return ReadObject();
	}

	object ReadObject()
	{
		int marker = reader.ReadInt32();
		if (marker == ES2Format.Null)
			return null;
		if (marker == ES2Format.BackReference)
			return objects[reader.ReadInt32()];
		return ReadContent(ES2Format.ResolveType(reader.ReadString()));
	}

	object Remember(Type type, object data)
	{
		if (!type.IsValueType)
			objects.Add(data);
		return data;
	}

	object ReadContent(Type type)
	{
		ES2Type es2Type = ES2Format.UserType(type);
		if (es2Type != null)
			return es2Type.Read(this);
		if (ES2Format.IsPlain(type))
			return ReadPlain(type);
		if (type.IsArray)
		{
			int rank = reader.ReadInt32();
			int[] lengths = new int[rank];
			for (int d = 0; d < rank; d++)
				lengths[d] = reader.ReadInt32();
			Array array = Array.CreateInstance(type.GetElementType(), lengths);
			Remember(type, array);
			int[] index = new int[rank];
			for (int n = 0; n < array.Length; n++)
			{
				// Items come in the order the array enumerates them: the last index moves fastest.
				int rest = n;
				for (int d = rank - 1; d >= 0; d--)
				{
					index[d] = rest % lengths[d];
					rest /= lengths[d];
				}
				array.SetValue(ReadValue(type.GetElementType()), index);
			}
			return array;
		}
		Type collection = ES2Format.CollectionBase(type);
		if (collection != null)
		{
			object data = Remember(type, Activator.CreateInstance(type, true));
			Type[] args = collection.GetGenericArguments();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				if (args.Length == 1)
					((IList)data).Add(ReadValue(args[0]));
				else
				{
					object key = ReadValue(args[0]);
					((IDictionary)data)[key] = ReadValue(args[1]);
				}
			}
			return data;
		}
		object obj = Remember(type, ES2Format.Create(type));
		foreach (FieldInfo field in ES2Format.Fields(type))
			field.SetValue(obj, ReadValue(field.FieldType));
		return obj;
	}

	object ReadPlain(Type type)
	{
		Type plain = type.IsEnum ? Enum.GetUnderlyingType(type) : type;
		object value;
		switch (Type.GetTypeCode(plain))
		{
			case TypeCode.Boolean: value = reader.ReadBoolean(); break;
			case TypeCode.Byte: value = reader.ReadByte(); break;
			case TypeCode.SByte: value = reader.ReadSByte(); break;
			case TypeCode.Char: value = reader.ReadChar(); break;
			case TypeCode.Int16: value = reader.ReadInt16(); break;
			case TypeCode.UInt16: value = reader.ReadUInt16(); break;
			case TypeCode.Int32: value = reader.ReadInt32(); break;
			case TypeCode.UInt32: value = reader.ReadUInt32(); break;
			case TypeCode.Int64: value = reader.ReadInt64(); break;
			case TypeCode.UInt64: value = reader.ReadUInt64(); break;
			case TypeCode.Single: value = reader.ReadSingle(); break;
			case TypeCode.Double: value = reader.ReadDouble(); break;
			case TypeCode.Decimal: value = reader.ReadDecimal(); break;
			case TypeCode.DateTime: value = DateTime.FromBinary(reader.ReadInt64()); break;
			case TypeCode.String: value = reader.ReadBoolean() ? reader.ReadString() : null; break;
			default: value = TimeSpan.FromTicks(reader.ReadInt64()); break;
		}
		return type.IsEnum ? Enum.ToObject(type, value) : value;
	}
}
