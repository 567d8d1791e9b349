// Stand-in for UnityScript's Array (UnityScript.Lang): a list built from object[], indexable.
namespace UnityScript.Lang
{
	public class Array : System.Collections.Generic.List<object>
	{
		public Array(object[] items) : base(items)
		{
		}
	}
}
