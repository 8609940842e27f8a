/*
 * ObjectToBytes and both readers share one options object. BytesToObject parses the whole array
 * through BytesToObjectFastNew, which parses only the slice it is given. CombineBecomeOne appends
 * one array to another so that a prefix can go in front of the JSON.
 */
using System;
using System.Text.Json;

/// <summary>
/// Turns Serializable objects (their public fields, lists and dates) into UTF-8 JSON bytes and back.
/// </summary>
public static class Serializer
{
	/// <summary>
	/// IncludeFields makes public fields part of the JSON, not only properties.
	/// </summary>
	private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

	public static byte[] ObjectToBytes(object obj)
	{
		// Because the declared type is object, the JSON follows the runtime type, so a subclass's
		// fields are written too.
		return JsonSerializer.SerializeToUtf8Bytes(obj, typeof(object), options);
	}

	public static object BytesToObject(byte[] bytes, Type type)
	{
		return BytesToObjectFastNew(bytes, type, 0, bytes.Length);
	}

	public static object BytesToObjectFastNew(byte[] bytes, Type type, int offset, int length)
	{
		return JsonSerializer.Deserialize(new ReadOnlySpan<byte>(bytes, offset, length), type, options);
	}

	public static byte[] CombineBecomeOne(byte[] first, byte[] second)
	{
		byte[] all = new byte[first.Length + second.Length];
		// The first array fills the front of the result and the second starts at first.Length; for
		// example, 4 and 10 bytes give 14.
		Buffer.BlockCopy(first, 0, all, 0, first.Length);
		Buffer.BlockCopy(second, 0, all, first.Length, second.Length);
		return all;
	}
}
