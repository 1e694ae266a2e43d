/*
 * Provides Storage<T>, a class that holds one value in a public field.
 */
using System;

using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

public static class SerializableDictionary
{
    public class Storage<T>
    {
        public T data;
    }
}
