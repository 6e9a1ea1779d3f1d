// Stand-in for the XmlUtil library the game saves with: real XML (de)serialization through
// System.Xml.Serialization. Only the members the game calls.
using System.IO;
using System.Xml.Serialization;

namespace XmlUtil
{
	public static class XmlUtility
	{
		public static string Obj2XmlStr(object obj)
		{
			var writer = new StringWriter();
			new XmlSerializer(obj.GetType()).Serialize(writer, obj);
			return writer.ToString();
		}

		public static T XmlStr2Obj<T>(string xml)
		{
			return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
		}
	}
}
