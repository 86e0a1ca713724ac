/*
 * Maps each key to a list of values, keeping keys in the order given by the SortedDictionary
 * comparer. Add appends values under existing keys in insertion order.
 */
using System.Collections.Generic;

public class MultiSortedDictionary<Key, Value>
{
	private SortedDictionary<Key, List<Value>> dic_;
	
	public MultiSortedDictionary()
	{
		dic_ = new SortedDictionary<Key, List<Value>> ();
	}
	
	
	public MultiSortedDictionary(IComparer<Key> comparer )
	{
		dic_ = new SortedDictionary<Key, List<Value>> (comparer);
	}
	
	public void Add(Key key, Value value)
	{
		List<Value> list = null;
		if (dic_.TryGetValue (key, out list)) {
			list.Add (value);
		} else {
			list = new List<Value>();
			list.Add (value);
			dic_.Add (key, list);
		}		
	}
	
	public System.Collections.Generic.IEnumerable<Key> keys {
				get {
						return dic_.Keys;
				}
		}
	
	public bool ContainsKey(Key key) {
		return dic_.ContainsKey(key);
	}
	
	/// <summary>
	/// Reading a missing key creates and stores an empty list, so after the read the key appears in
	/// keys and ContainsKey returns true; values added to the returned list are kept.
	/// </summary>
	public List<Value> this[Key key] {
		 
		get
		{	
			List<Value> list = null;
			if( !dic_.TryGetValue (key, out list))
			{
				list = new List<Value>();
				dic_.Add(key, list);
			}
			
			return list;
		}
	}
}
