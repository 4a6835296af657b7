/*
 * Object pools that create copies of a template up front, park them inactive under a parent, and
 * treat any inactive copy as free. Get hands out the first inactive copy, or one new copy, but
 * does not mark it used. The caller must activate it, or the next Get returns the same object. The
 * generic pool also keeps each copy's T component at the same index as its GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class GOStack<T> where T : Component
{
	private List<T> objects = new List<T>();
	private List<GameObject> gobjects = new List<GameObject>();
	private GameObject template;
	public GameObject temp = null;
	
	public GOStack(GameObject template, int size = 20, GameObject parent = null)
	{
		// Without a parent, the copies go under an object named TempObjects, or stay at the scene
		// root if there is none.
		if (parent == null)
		{
			temp = GameObject.Find("TempObjects");
		}
		else
		{
			temp = parent;
		}
		
		this.template = template;
		for(int i = 0; i < size; i++)
		{
			GameObject _go = GameObject.Instantiate(template);
			gobjects.Add(_go);
			_go.SetActive(false);
			objects.Add(_go.GetComponent<T>());
			if (temp != null) _go.transform.SetParent (temp.transform);
		}
	}
	
	public void Reset()
	{
		for(int i = 0; i < objects.Count; i++)
		{
			gobjects[i].SetActive(false);
		}
	}
	
	public T Get()
	{
		for(int i = 0; i < objects.Count; i++)
		{
			if (!gobjects[i].activeSelf)
				return objects[i];
		}
		
		// Every copy is in use, so the pool grows by one and never shrinks. This copy keeps the
		// template's active state, unlike the constructor's copies.
		GameObject _go = GameObject.Instantiate(template);
		gobjects.Add(_go);
		objects.Add(_go.GetComponent<T>());
		if (temp != null) gobjects[gobjects.Count - 1].transform.SetParent (temp.transform);
		return objects[objects.Count - 1];
	}
}

public class GOStack
{
	private List<GameObject> objects = new List<GameObject>();
	private GameObject template;
	public GameObject temp = null;
	
	public GOStack(GameObject template, int size = 20, GameObject parent = null)
	{
		if (parent == null)
		{
			temp = GameObject.Find("TempObjects");
		}
		else
		{
			temp = parent;
		}
		
		this.template = template;
		for(int i = 0; i < size; i++)
		{
			objects.Add(GameObject.Instantiate(template));
			objects[i].SetActive(false);
			if (temp != null) objects[i].transform.SetParent (temp.transform);
		}
	}
	
	public void Reset()
	{
		for(int i = 0; i < objects.Count; i++)
		{
			objects[i].SetActive(false);
		}
	}
	
	public GameObject Get()
	{
		for(int i = 0; i < objects.Count; i++)
		{
			if (!objects[i].activeSelf)
				return objects[i];
		}
		
		objects.Add(GameObject.Instantiate(template));
		if (temp != null) objects[objects.Count - 1 ].transform.SetParent (temp.transform);
		return objects[objects.Count - 1];
	}
}
