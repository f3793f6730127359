/*
 * Supplies the table that maps element names to classes for this assembly's messages. Each entry
 * pairs a name such as "ED501" with the class that represents it, and the mapObjects override
 * hands the same static array to every instance.
 */
using obveza.Ufebs;
using obveza.Ufebs.Serialization;

namespace syvelio.Ufebs.Serialization
{
	public class EDSerializer : BaseEDSerializer
	{
		/// <summary>
		/// Holds 23 entries, and a message class is in the table only if its pair is listed here.
		/// </summary>
		private static readonly ObjectMap[] _mapObjects =
		{new ObjectMap("ED201", typeof(ED201)),
			new ObjectMap("ED501", typeof(ED501)),
			new ObjectMap("ED503", typeof(ED503)),
			new ObjectMap("ED504", typeof(ED504)),
			new ObjectMap("ED505", typeof(ED505)),
			new ObjectMap("ED506", typeof(ED506)),
			new ObjectMap("ED507", typeof(ED507)),
			new ObjectMap("ED508", typeof(ED508)),
			new ObjectMap("ED509", typeof(ED509)),
			new ObjectMap("ED510", typeof(ED510)),
			new ObjectMap("ED511", typeof(ED511)),
			new ObjectMap("ED512", typeof(ED512)),
			new ObjectMap("ED513", typeof(ED513)),
			new ObjectMap("ED514", typeof(ED514)),
			new ObjectMap("ED515", typeof(ED515)),
			new ObjectMap("ED540", typeof(ED540)),
			new ObjectMap("ED541", typeof(ED541)),
			new ObjectMap("ED542", typeof(ED542)),
			new ObjectMap("ED573", typeof(ED573)),
			new ObjectMap("ED574", typeof(ED574)),
			new ObjectMap("ED598", typeof(ED598)),
			new ObjectMap("ED599", typeof(ED599)),
			new ObjectMap("ED819", typeof(ED819))};
		public EDSerializer () : base() {}
		protected override ObjectMap[] mapObjects { get { return EDSerializer._mapObjects;} }
	}
}
