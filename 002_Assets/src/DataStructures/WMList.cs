/*
 * A List that adds Pop, removing and returning the last item.
 */
using System.Collections.Generic;

public class WMList<T> : List<T>
{
	public WMList() : base()
	{ }

	public T Pop()
	{
		T data = this[Count - 1];
		RemoveAt(Count - 1);
		return data;
	}
}
