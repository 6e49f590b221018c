namespace data
{
	/// <summary>
	/// The friendship (master) table, read statically.
	/// </summary>
	public class MASTER_DATA
	{
		// Whether node of level lv of character id is mastered; the same table as Data.IsMaster.
		public static bool IsMaster( int id, int lv, int node )
		{
			return UnityEngine.GameObject.Find( "Manager" ).GetComponent<Data>().IsMaster( id, lv, node );
		}
	}
}
