/*
 * Base class for types that convert themselves to and from XML with XmlSerializer, built on the
 * derived type T so the subclass's own members are read and written. The static FromBytes and
 * FromXML parse with a null XmlResolver, so no external resources are fetched. ToBytes writes
 * through a StreamWriter and returns the buffer. ToXML writes unindented XML with line breaks
 * entitized.
 */
using System;
using System.Xml;
using System.IO;
using System.Xml.Serialization;


/// <summary>
/// The self-referencing constraint makes each subclass name itself, as in class Save :
/// Serializable&lt;Save&gt;.
/// </summary>
public abstract class Serializable<T> where T : Serializable<T>
{
    protected Serializable () {}

    public static T FromBytes(byte[] value)
    {
        MemoryStream stream = new MemoryStream(value, false);
        
        var xmlserializer = new XmlSerializer(typeof(T));   
        var data = xmlserializer.Deserialize(XmlReader.Create(stream, new XmlReaderSettings { XmlResolver = null })) as T;
        stream.Close();
        return data;
    }

    public static T FromXML(string value)
    {
        var xmlserializer = new XmlSerializer(typeof(T));        

        return xmlserializer.Deserialize(XmlReader.Create(new StringReader(value), new XmlReaderSettings { XmlResolver = null })) as T;
    }

    public byte[] ToBytes()
    {
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));

        var stream = new MemoryStream();
        var writer = new StreamWriter(stream);
        xmlSerializer.Serialize(writer, this);
        // The flush moves the writer's buffered text into the stream before ToArray;
        // StreamWriter's default UTF-8 encoding applies.
        writer.Flush();
        
        return stream.ToArray();
    }

    public string ToXML()
    {
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));

        return ToXML(xmlSerializer);
    }

    public string ToXML(XmlSerializer serializer)
    {
        StringWriter stringWriter = new StringWriter();
        var settings = new XmlWriterSettings
        {
            NewLineHandling = NewLineHandling.Entitize, 
            Indent = false,    
        };
        XmlWriter xmlWriter = XmlWriter.Create(stringWriter, settings);
        
        serializer.Serialize(xmlWriter, this);

        return stringWriter.ToString();
    }
}
