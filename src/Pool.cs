using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps inactive copies of model and hands them out; when all are in use, a new copy is added.
/// </summary>
public class Pool<T> : MonoBehaviour where T : PoolInstance {

	public T model;
	public int initialSize = 10;

	List<T> instances = new List<T>();

	protected virtual void Awake() {
		for (int i = 0; i < initialSize; ++i) {
			AddInstance();
		}
	}

	T AddInstance() {
		T instance = Instantiate(model);
		instance.gameObject.SetActive(false);
		instances.Add(instance);
		return instance;
	}

	public T CreatePoolInstance() {
		T instance = instances.Find(i => !i.gameObject.activeSelf);
		if (instance == null) {
			instance = AddInstance();
		}
		instance.gameObject.SetActive(true);
		return instance;
	}
}
