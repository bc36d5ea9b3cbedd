// Stand-in for Unity: objects, the scene tree, components and Instantiate.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string itsName = "";
		internal bool isDestroyed;

		public virtual string name { get => itsName; set => itsName = value; }

		public static implicit operator bool (Object theObject) => theObject is not null && !theObject.isDestroyed;

		// Removes a component from its object.
		public static void Destroy (Object theObject)
		{
			// A GameObject passed here fails the cast, unlike Unity, which destroys the whole
			// object; removal here is also immediate, where Unity waits until the end of the
			// frame.
			var theComponent = (Component)theObject;
			theComponent.gameObject.components.Remove(theComponent);
			(theComponent as MonoBehaviour)?.StopAllCoroutines();
			theComponent.isDestroyed = true;
		}

		public static GameObject Instantiate (GameObject theOriginal, Vector3 thePosition, Quaternion theRotation, Transform theParent)
		{
			return Instantiate(theOriginal, theParent, thePosition);
		}

		public static GameObject Instantiate (GameObject theOriginal, Transform theParent)
		{
			return Instantiate(theOriginal, theParent, null);
		}

		// Copies the tree and each component's fields; references inside the tree point at the copies.
		static GameObject Instantiate (GameObject theOriginal, Transform theParent, Vector3? thePosition)
		{
			var theMap = new Dictionary<Object, Object>();
			GameObject theCopy = CloneTree(theOriginal, theMap);
			foreach (var thePair in theMap) {
				if (thePair.Key is Component && thePair.Key is not Transform) {
					CopyFields(thePair.Key, thePair.Value, theMap);
				}
			}
			theCopy.name = theOriginal.name + "(Clone)";
			theCopy.transform.SetParent(theParent);
			if (thePosition.HasValue) {
				theCopy.transform.position = thePosition.Value;
			}
			Player.Wake(theCopy);
			return theCopy;
		}

		static GameObject CloneTree (GameObject theOriginal, Dictionary<Object, Object> theMap)
		{
			var theCopy = new GameObject(theOriginal.name);
			theCopy.isActive = theOriginal.isActive;
			theCopy.transform.localPosition = theOriginal.transform.localPosition;
			theCopy.transform.localEulerAngles = theOriginal.transform.localEulerAngles;
			theMap[theOriginal] = theCopy;
			theMap[theOriginal.transform] = theCopy.transform;
			foreach (Component theComponent in theOriginal.components) {
				if (theComponent is Transform) continue;
				var theNew = (Component)Activator.CreateInstance(theComponent.GetType(), true);
				theCopy.Attach(theNew);
				theMap[theComponent] = theNew;
			}
			foreach (Transform theChild in theOriginal.transform.children) {
				CloneTree(theChild.gameObject, theMap).transform.SetParent(theCopy.transform);
			}
			return theCopy;
		}

		static void CopyFields (Object theFrom, Object theTo, Dictionary<Object, Object> theMap)
		{
			for (Type theType = theFrom.GetType(); theType != typeof(Component); theType = theType.BaseType) {
				if (theType == typeof(MonoBehaviour)) continue;
				// Private fields copy too, serialized or not; Unity's copy carries only serialized
				// fields.
				foreach (FieldInfo theField in theType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!theField.IsInitOnly) {
						theField.SetValue(theTo, Remap(theField.GetValue(theFrom), theMap));
					}
				}
			}
		}

		static object Remap (object theValue, Dictionary<Object, Object> theMap)
		{
			if (theValue is Object theObject && theMap.TryGetValue(theObject, out Object theCopy)) {
				return theCopy;
			}
			if (theValue is Array theArray) {
				var theNew = (Array)theArray.Clone();
				for (int i = 0; i < theNew.Length; i++) {
					theNew.SetValue(Remap(theArray.GetValue(i), theMap), i);
				}
				return theNew;
			}
			return theValue;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool isActive = true;

		public Transform transform { get; }

		public GameObject (string theName)
		{
			name = theName;
			transform = new Transform();
			Attach(transform);
			Player.roots.Add(this);
		}

		public bool activeSelf => isActive;

		public bool activeInHierarchy => isActive
			&& (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool theValue)
		{
			if (isActive == theValue) return;
			if (!theValue) {
				foreach (MonoBehaviour theBehaviour in Player.Components<MonoBehaviour>(this, false)) {
					theBehaviour.StopAllCoroutines();
				}
			}
			isActive = theValue;
			Player.Wake(this);
		}

		public T GetComponent<T> ()
		{
			foreach (Component theComponent in components) {
				if (theComponent is T theFound) return theFound;
			}
			return default;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var theComponent = new T();
			Attach(theComponent);
			Player.Wake(this);
			return theComponent;
		}

		internal void Attach (Component theComponent)
		{
			theComponent.gameObject = this;
			components.Add(theComponent);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T> () => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform itsParent;

		public Vector3 localPosition { get; set; }
		public Vector3 localEulerAngles { get; set; }

		public Transform parent => itsParent;

		public Vector3 position {
			// Sums local offsets up the chain, unlike Unity, where a parent's rotation and scale
			// also apply.
			get => itsParent == null ? localPosition : itsParent.position + localPosition;
			set => localPosition = itsParent == null ? value : value - itsParent.position;
		}

		public int childCount => children.Count;

		public Transform GetChild (int theIndex) => children[theIndex];

		public Transform Find (string theName) => children.Find(theChild => theChild.name == theName);

		public void SetParent (Transform theParent)
		{
			if (itsParent != null) {
				itsParent.children.Remove(this);
			} else {
				Player.roots.Remove(gameObject);
			}
			// The local position is kept, so the world position moves with the new parent; Unity's
			// SetParent keeps the world position by default.
			itsParent = theParent;
			if (theParent != null) {
				theParent.children.Add(this);
			} else {
				Player.roots.Add(gameObject);
			}
		}
	}
}
