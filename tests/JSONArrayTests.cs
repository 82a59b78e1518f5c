/*
 * Checks SimpleJSON's JSONArray through its public members, with empty arrays as child nodes so
 * that each can be told apart by reference. Adding, indexing, removing, counting and enumerating
 * are covered first; out-of-range and string keys, indented text and binary output second.
 */
using System.IO;
using System.Linq;
using SimpleJSON;
using Xunit;

/// <summary>JSONArray, as its code says it behaves; nested arrays stand for its nodes.</summary>
public class JSONArrayTests
{
	[Fact]
	public void IndexesAddsRemovesCountsAndEnumerates()
	{
		JSONArray array = new JSONArray(), first = new JSONArray(), second = new JSONArray();
		array.Add("a", first);
		array.Add(null, second);
		array[1] = first;
		Assert.Equal(2, array.Count);
		Assert.Same(first, array[1]);
		Assert.Equal(new JSONNode[] { first, first }, array.Childs);
		// After the write to index 1 the array holds first twice: Remove(0) takes one, and
		// Remove(first) takes the other, leaving the count at 0.
		Assert.Same(first, array.Remove(0));
		Assert.Same(first, array.Remove(first));
		Assert.Equal(0, array.Count);
		array.Add("b", second);
		Assert.Equal(new object[] { second }, array.Cast<object>());
		Assert.Equal("[ [  ] ]", array.ToString());
	}

	[Fact]
	public void OutOfRangeKeysAbsentNodesTextAndBytes()
	{
		JSONArray array = new JSONArray(), first = new JSONArray(), second = new JSONArray();
		Assert.IsType<JSONLazyCreator>(array[0]);
		Assert.IsType<JSONLazyCreator>(array[-1]);
		Assert.IsType<JSONLazyCreator>(array["key"]);
		// Writing index 5 of an empty array is expected to append rather than pad, so first lands
		// at 0 and the string key then appends second at 1.
		array[5] = first;
		array["key"] = second;
		Assert.Same(first, array[0]);
		Assert.Same(second, array[1]);
		// An index past the end gives null, and removing a node that is not in the array hands
		// that node back unchanged.
		Assert.Null(array.Remove(2));
		Assert.Same(array, array.Remove(array));
		Assert.Equal(2, array.Count);
		Assert.Equal("[ [  ], [  ] ]", array.ToString());
		Assert.Equal("[ \n>   [ \n>   ], \n>   [ \n>   ]\n>]", array.ToString(">"));
		MemoryStream stream = new MemoryStream();
		array.Serialize(new BinaryWriter(stream));
		Assert.Equal(new byte[] { 1, 2, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0 }, stream.ToArray());
	}
}
