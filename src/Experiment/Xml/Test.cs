/*
 * XML-serializable record with element name NM, holding a struct of two ints and an int Data
 * element.
 */
using System;
using System.Xml.Serialization;

using UnityEngine;


[System.Serializable]
[XmlType("NM")]
public class Test : Serializable<Test>
{
    public struct Id
    {
        [XmlElement("ida")]
        public int a;

        [XmlElement("idb")]
        public int b;
    }

    [XmlElement("Id")]
    public Id id;

    [XmlElement("Data")]
    public int data;

}
