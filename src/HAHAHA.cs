/*
 * Declares an empty class with no fields or methods.
 */
using System.Xml.Serialization;
using UnityEngine;

public class HAHAHA
{
}
