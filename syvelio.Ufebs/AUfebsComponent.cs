/*
 * Gives each UFEBS component one serializer and routes Save and Load through it, writing under the
 * namespace that the "ed" prefix resolves to. A subclass supplies only its tag name and a
 * serializer factory.
 */
using System.Xml;
using obveza.Ufebs.Serialization;

namespace syvelio.Ufebs
{
	public abstract class AUfebsComponent : ISerialize
	{
		private AUfebsComponentSerializer _serializer = null;

		public string TagName { get; }

		protected abstract AUfebsComponentSerializer createUfebsComponentSerializer();

		internal AUfebsComponentSerializer Serializer
		{
			get
			{
				// The serializer is created on first access and cached for later calls.
				if (_serializer == null)
				{
					_serializer = this.createUfebsComponentSerializer();
				}
				return _serializer;
			}
		}

		protected AUfebsComponent(string tag_name)
		{
			TagName = tag_name;
		}

		public void Save(BaseEDSerializer sr)
		{
			this.Serializer.write(sr.Writer, sr.NSMan.LookupNamespace("ed"));
		}

		public void Save(XmlWriter writer)
		{
			this.Serializer.write(writer, BaseEDSerializer.NSManager.LookupNamespace("ed"));
		}

		public object Load(BaseEDSerializer sr)
		{
			this.Serializer.read(sr.Reader);
			// Returns the instance itself, so a caller can load it and use it in one expression.
			return this;
		}

		public object Load(XmlReader reader)
		{
			this.Serializer.read(reader);
			return this;
		}
	}
}
