/*
 * RandomItem picks a uniformly random element; Unity's integer Random.Range excludes its upper
 * bound, and an empty list fails on the index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ListExtensions
{
    public static T RandomItem<T>(this IList<T> list)
    {
        return list[Random.Range(0, list.Count)];
    }
}
