// Stands in for Easy Save 2's ES2Writer: writes the values of one save entry to a binary stream.
// The layout is ES2Format's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

/// <summary>
/// Writes values depth-first to a BinaryWriter that leaves the stream open: a registered ES2Type
/// writes its own type after a presence flag for reference types, plain types go straight out,
/// structs inline their fields, and other objects get a marker (null, back reference or new with
/// assembly-qualified type name), each new reference numbered in write order so repeats become back
/// references; collections lead with their count, -1 for null.
/// </summary>
public class ES2Writer
{
	internal readonly BinaryWriter writer;
	readonly Dictionary<object, int> written = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);

	internal ES2Writer(Stream stream)
	{
		writer = new BinaryWriter(stream, Encoding.UTF8, true);
	}

	public void Write<T>(T data)
	{
		WriteValue(typeof(T), data);
	}

	public void Write<T>(T[] data)
	{
		WriteItems(typeof(T), data);
	}

	public void Write<T>(List<T> data)
	{
		WriteItems(typeof(T), data);
	}

	public void Write<TKey, TValue>(Dictionary<TKey, TValue> data)
	{
		WritePairs(typeof(TKey), typeof(TValue), data);
	}

	internal void WriteValue(Type type, object data)
	{
		ES2Type es2Type = ES2Format.UserType(type);
		if (es2Type != null)
		{
			if (!type.IsValueType)
			{
				writer.Write(data != null);
				if (data == null)
					return;
			}
			es2Type.Write(data, this);
			return;
		}
		if (ES2Format.IsPlain(type))
		{
			WritePlain(type, data);
			return;
		}
		if (type.IsValueType && Nullable.GetUnderlyingType(type) == null)
		{
			WriteContent(type, data);
			return;
		}
		WriteObject(data);
	}

	void WriteObject(object data)
	{
		if (data == null || ES2Format.IsSkipped(data.GetType()))
		{
			writer.Write(ES2Format.Null);
			return;
		}
		int id;
		if (written.TryGetValue(data, out id))
		{
			writer.Write(ES2Format.BackReference);
			writer.Write(id);
			return;
		}
		writer.Write(ES2Format.NewObject);
		writer.Write(data.GetType().AssemblyQualifiedName);
		WriteContent(data.GetType(), data);
	}

	void Remember(Type type, object data)
	{
		if (!type.IsValueType)
			written[data] = written.Count;
	}

	void WriteContent(Type type, object data)
	{
		ES2Type es2Type = ES2Format.UserType(type);
		if (es2Type != null)
		{
			es2Type.Write(data, this);
			return;
		}
		if (ES2Format.IsPlain(type))
		{
			WritePlain(type, data);
			return;
		}
		if (type.IsArray)
		{
			Array array = (Array)data;
			writer.Write(array.Rank);
			for (int d = 0; d < array.Rank; d++)
				writer.Write(array.GetLength(d));
			Remember(type, data);
			foreach (object item in array)
				WriteValue(type.GetElementType(), item);
			return;
		}
		Type collection = ES2Format.CollectionBase(type);
		if (collection != null)
		{
			Remember(type, data);
			Type[] args = collection.GetGenericArguments();
			if (args.Length == 1)
				WriteItems(args[0], (IList)data);
			else
				WritePairs(args[0], args[1], (IDictionary)data);
			return;
		}
		Remember(type, data);
		foreach (FieldInfo field in ES2Format.Fields(type))
			WriteValue(field.FieldType, field.GetValue(data));
	}

	void WriteItems(Type itemType, IList items)
	{
		if (items == null)
		{
			writer.Write(-1);
			return;
		}
		writer.Write(items.Count);
		foreach (object item in items)
			WriteValue(itemType, item);
	}

	void WritePairs(Type keyType, Type valueType, IDictionary pairs)
	{
		if (pairs == null)
		{
			writer.Write(-1);
			return;
		}
		writer.Write(pairs.Count);
		foreach (DictionaryEntry pair in pairs)
		{
			WriteValue(keyType, pair.Key);
			WriteValue(valueType, pair.Value);
		}
	}

	void WritePlain(Type type, object data)
	{
		if (type.IsEnum)
			type = Enum.GetUnderlyingType(type);
		switch (Type.GetTypeCode(type))
		{
			case TypeCode.Boolean: writer.Write(Convert.ToBoolean(data)); break;
			case TypeCode.Byte: writer.Write(Convert.ToByte(data)); break;
			case TypeCode.SByte: writer.Write(Convert.ToSByte(data)); break;
			case TypeCode.Char: writer.Write(Convert.ToChar(data)); break;
			case TypeCode.Int16: writer.Write(Convert.ToInt16(data)); break;
			case TypeCode.UInt16: writer.Write(Convert.ToUInt16(data)); break;
			case TypeCode.Int32: writer.Write(Convert.ToInt32(data)); break;
			case TypeCode.UInt32: writer.Write(Convert.ToUInt32(data)); break;
			case TypeCode.Int64: writer.Write(Convert.ToInt64(data)); break;
			case TypeCode.UInt64: writer.Write(Convert.ToUInt64(data)); break;
			case TypeCode.Single: writer.Write(Convert.ToSingle(data)); break;
			case TypeCode.Double: writer.Write(Convert.ToDouble(data)); break;
			case TypeCode.Decimal: writer.Write(Convert.ToDecimal(data)); break;
			case TypeCode.DateTime: writer.Write(((DateTime)data).ToBinary()); break;
			case TypeCode.String:
				writer.Write(data != null);
				if (data != null)
					writer.Write((string)data);
				break;
			default: writer.Write(((TimeSpan)data).Ticks); break;
		}
	}
}
