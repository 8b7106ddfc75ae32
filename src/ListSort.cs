/*
 * Debug helper driven by keys. B sorts list1 in place by ascending currentCustomerPatience, and A
 * logs each entry with its index.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ListSort : MonoBehaviour {

	public List<CustomerController> list1 = new List<CustomerController>();
	void Update ()
	{
		if(Input.GetKeyUp(KeyCode.B))
		{
			Sort ();
		}
		if(Input.GetKeyUp(KeyCode.A))
		{
			
			SortedList();
		}
	}

	public void Sort()
	{
		// List.Sort is not stable, so customers with equal patience may come out in either order.
		list1.Sort((f1, f2) => f1.currentCustomerPatience.CompareTo(f2.currentCustomerPatience));
	}

	 private static int SortByScore(CustomerController p1, CustomerController p2)
	{
        return p1.currentCustomerPatience.CompareTo(p2.currentCustomerPatience);
    }

	public void SortedList()
	{
		for(int i = 0 ; i < list1.Count ; i ++)
		{
			Debug.Log("List["+i+"]: "+ list1[i]);
		}
	}
	
}
