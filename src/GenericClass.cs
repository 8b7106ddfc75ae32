/*
 * Returns the runtime Type of the given value, boxed as an object.
 */
using UnityEngine;

public class GenericClass<T>
{
	public object GetInstance(T value)
	{
		object instance = null;
		instance = value.GetType();

		return instance;
	}
}
