/*
 * Keeps an ordered list of JSON nodes with lenient indexing. Reads outside the range return a
 * JSONLazyCreator tied to this array, writes outside it append, and string keys are ignored. The
 * array can print itself in compact or indented form and can write itself to a binary stream.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace SimpleJSON
{
    public class JSONArray : JSONNode, IEnumerable
    {
        private List<JSONNode> m_List = new List<JSONNode>();
        public JSONArray(){}

        public override JSONNode this[int aIndex] { 
            get { 
                if (aIndex<0 || aIndex >= m_List.Count)
                    return new JSONLazyCreator(this);
                return m_List[aIndex]; 
            }
            set { 
                // Any out-of-range index appends: on a two-item list, setting index 5 stores the
                // value at index 2.
                if (aIndex<0 || aIndex >= m_List.Count)
                    m_List.Add(value);
                else
                    m_List[aIndex] = value; 
            }
        }
    
        public override JSONNode this[string aKey]
        {
            get { return new JSONLazyCreator(this); }
            // The key is discarded and the value is appended, just as in Add.
            set { m_List.Add(value); }
        }

        public override int Count
        {
            get { return m_List.Count; }
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            m_List.Add(aItem);
        }
    
        public override JSONNode Remove(int aIndex)
        {
            // An out-of-range index returns null and leaves the list unchanged.
            if (aIndex < 0 || aIndex >= m_List.Count)
                return null;
            JSONNode tmp = m_List[aIndex];
            m_List.RemoveAt(aIndex);
            return tmp;
        }
    
        public override JSONNode Remove(JSONNode aNode)
        {
            // Returns the given node whether or not it was in the list.
            m_List.Remove(aNode);
            return aNode;
        }
        public override IEnumerable<JSONNode> Childs {
            get {
                foreach(JSONNode N in m_List)
                    yield return N;
            }
        }
        public IEnumerator GetEnumerator()
        {
            foreach(JSONNode N in m_List)
                yield return N;
        }
        public override string ToString()
        {
            string result = "[ ";
            foreach(JSONNode N in m_List)
	        {
		        // "[ " is two characters long, so a separator goes before every element except the
		        // first; two numbers print as "[ 1, 2 ]".
		        if (result.Length > 2) 
                    result += ", ";
		        result += N.ToString();
	        }
            result += " ]";
            return result;
        }
    
        public override string ToString(string aPrefix)
        {
            string result = "[ ";
            foreach(JSONNode N in m_List)
	        {
		        if (result.Length > 3) 
                    result += ", ";
                // Each element goes on its own line, indented three spaces past aPrefix.
                result += "\n" + aPrefix + "   ";
		        result += N.ToString(aPrefix+"   ");
	        }
            result += "\n" + aPrefix + "]";
            return result;
        }
        public override void Serialize (System.IO.BinaryWriter aWriter)
        {
            // Writes a tag byte, then the element count as a four-byte integer, then each element
            // in order.
            aWriter.Write((byte)JSONBinaryTag.Array);
            aWriter.Write(m_List.Count);
            for(int i = 0; i < m_List.Count; i++)
            {
                m_List[i].Serialize(aWriter);
            }
        }
    }
}
