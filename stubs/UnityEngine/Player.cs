// Stand-in for the Unity player: wakes the scene, runs the frames and takes typed commands for the
// mouse, the keyboard and the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Player
	{
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static bool isLoaded;
		internal static bool isQuit;

		// Clears the scene and the engine's state, so a new scene can be built.
		public static void Reset ()
		{
			roots.Clear();
			coroutines.Clear();
			isLoaded = false;
			isQuit = false;
			Time.frameCount = 0;
			Input.Clear();
			AudioListener.volume = 1;
		}

		// Wakes the scene that was built, as loading it does.
		public static void Load ()
		{
			isLoaded = true;
			foreach (GameObject theRoot in roots.ToArray()) {
				Wake(theRoot);
			}
		}

		// Awake runs once, when an object is first active in the hierarchy: parents first.
		internal static void Wake (GameObject theObject)
		{
			if (!isLoaded || !theObject.activeInHierarchy) return;
			foreach (Component theComponent in theObject.components.ToArray()) {
				if (theComponent is MonoBehaviour theBehaviour && !theBehaviour.isAwake && !theBehaviour.isDestroyed) {
					theBehaviour.isAwake = true;
					// Only Awake is called on waking. This stub does not call OnEnable here,
					// unlike Unity, which calls it right after Awake on each enabled behaviour.
					Call(theBehaviour, "Awake");
				}
			}
			foreach (Transform theChild in theObject.transform.children.ToArray()) {
				Wake(theChild.gameObject);
			}
		}

		// The components of type T in the tree, parents first; isActiveOnly skips inactive objects.
		internal static List<T> Components<T> (GameObject theObject, bool isActiveOnly)
		{
			var theList = new List<T>();
			if (isActiveOnly && !theObject.activeInHierarchy) return theList;
			foreach (Component theComponent in theObject.components) {
				if (theComponent is T theFound) theList.Add(theFound);
			}
			foreach (Transform theChild in theObject.transform.children) {
				theList.AddRange(Components<T>(theChild.gameObject, isActiveOnly));
			}
			return theList;
		}

		// The first enabled T on an active object that passes the test.
		internal static T Find<T> (Predicate<T> theTest) where T : Behaviour
		{
			foreach (GameObject theRoot in roots) {
				T theFound = Components<T>(theRoot, true).Find(theBehaviour => theBehaviour.enabled && theTest(theBehaviour));
				if (theFound) return theFound;
			}
			return null;
		}

		static void Call (MonoBehaviour theBehaviour, string theMethodName)
		{
			MethodInfo theMethod = theBehaviour.GetType().GetMethod(theMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			try {
				// A Start declared as IEnumerator only gets its iterator built here, and none of
				// its body runs. Unity, by contrast, runs such a Start as a coroutine.
				theMethod?.Invoke(theBehaviour, null);
			} catch (TargetInvocationException theException) {
				Console.WriteLine(theException.InnerException);
			}
		}

		static bool IsRunning (MonoBehaviour theBehaviour) => theBehaviour.enabled && !theBehaviour.isDestroyed && theBehaviour.gameObject.activeInHierarchy;

		// One frame of 1/60 s: Start where due, Update, then the coroutines.
		public static void Frame ()
		{
			Time.frameCount++;
			var theBehaviours = new List<MonoBehaviour>();
			foreach (GameObject theRoot in roots.ToArray()) {
				theBehaviours.AddRange(Components<MonoBehaviour>(theRoot, true));
			}
			foreach (MonoBehaviour theBehaviour in theBehaviours) {
				if (!theBehaviour.isStarted && theBehaviour.isAwake && IsRunning(theBehaviour)) {
					theBehaviour.isStarted = true;
					Call(theBehaviour, "Start");
				}
			}
			foreach (MonoBehaviour theBehaviour in theBehaviours) {
				if (theBehaviour.isStarted && IsRunning(theBehaviour)) Call(theBehaviour, "Update");
			}
			foreach (Coroutine theCoroutine in coroutines.ToArray()) {
				theCoroutine.Step();
			}
			coroutines.RemoveAll(theCoroutine => theCoroutine.isDone);
			Input.EndFrame();
		}

		// Runs typed commands until the end of input or Quit.
		public static void Run (TextReader theInput)
		{
			string theLine;
			while (!isQuit && (theLine = theInput.ReadLine()) != null) {
				Execute(theLine);
			}
		}

		public static void Execute (string theLine)
		{
			string[] theWords = theLine.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (theWords.Length == 0 || theWords[0].StartsWith('#')) return;
			string theArgument = theWords.Length < 2 ? null : theWords[1];
			switch (theWords[0]) {
				case "wait":
					for (int i = Mathf.RoundToInt(Number(theArgument) * 60); 0 < i && !isQuit; i--) Frame();
					break;
				case "click":
					Input.mousePosition = new Vector3(Number(theWords[1]), Number(theWords[2]), 0);
					Input.SetMouseButton(0, true);
					Frame();
					Input.SetMouseButton(0, false);
					Frame();
					break;
				case "key":
					Input.keys.Add(Enum.Parse<KeyCode>(theArgument));
					Frame();
					break;
				case "press":
					Usable<Button>(theArgument)?.onClick.Invoke();
					break;
				case "toggle":
					Toggle theToggle = Usable<Toggle>(theArgument);
					if (theToggle) theToggle.isOn = !theToggle.isOn;
					break;
				case "slide":
					// Dragged: the button is held on the slider while its value moves.
					Slider theSlider = Usable<Slider>(theArgument);
					if (theSlider) {
						Input.mousePosition = theSlider.transform.position;
						Input.SetMouseButton(0, true);
						theSlider.value = Number(theWords[2]);
						Frame();
						Input.SetMouseButton(0, false);
						Frame();
					}
					break;
				case "show":
					Show(theArgument);
					break;
				default:
					Console.WriteLine("? " + theLine);
					break;
			}
		}

		static float Number (string theText) => float.Parse(theText, CultureInfo.InvariantCulture);

		public static GameObject Find (string thePath)
		{
			string[] theNames = thePath.Split('/');
			GameObject theRoot = roots.Find(theObject => theObject.name == theNames[0]);
			Transform theTransform = theRoot ? theRoot.transform : null;
			for (int i = 1; i < theNames.Length && theTransform != null; i++) {
				theTransform = theTransform.Find(theNames[i]);
			}
			return theTransform == null ? null : theTransform.gameObject;
		}

		static T Usable<T> (string thePath) where T : Selectable
		{
			GameObject theObject = Find(thePath);
			T theSelectable = theObject ? theObject.GetComponent<T>() : null;
			if (theSelectable && theObject.activeInHierarchy && theSelectable.interactable) return theSelectable;
			Console.WriteLine(thePath + ": not there, not active or not interactable");
			return null;
		}

		// Prints each active object that draws, then the time and the master volume.
		static void Show (string thePath)
		{
			if (thePath == null) {
				foreach (GameObject theRoot in roots) Show(theRoot, theRoot.name, Vector3.zero);
			} else {
				GameObject theObject = Find(thePath);
				if (theObject) {
					Transform theParent = theObject.transform.parent;
					Show(theObject, thePath, theParent == null ? Vector3.zero : Rotation(theParent));
				}
			}
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "time {0:0.00} volume {1:0.000}", Time.time, AudioListener.volume));
		}

		static Vector3 Rotation (Transform theTransform) => theTransform.parent == null
			? theTransform.localEulerAngles : Rotation(theTransform.parent) + theTransform.localEulerAngles;

		static void Show (GameObject theObject, string thePath, Vector3 theRotation)
		{
			if (!theObject.activeInHierarchy) return;
			theRotation = theRotation + theObject.transform.localEulerAngles;
			string theDrawn = "";
			foreach (Component theComponent in theObject.components) {
				if (theComponent is SpriteRenderer theRenderer && theRenderer.enabled) {
					theDrawn += " " + Describe(theRenderer.sprite, theRenderer.color.a);
				} else if (theComponent is Image theImage && theImage.enabled) {
					theDrawn += " " + Describe(theImage.sprite, theImage.color.a);
				} else if (theComponent is Text theText && theText.enabled) {
					theDrawn += " \"" + theText.text + "\"";
				}
			}
			if (theDrawn != "") {
				Selectable theSelectable = theObject.GetComponent<Selectable>();
				Vector3 thePosition = theObject.transform.position;
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.##}, {2:0.##}){3}{4}{5}", thePath, thePosition.x, thePosition.y,
					theRotation.magnitude < 0.01f ? "" : string.Format(CultureInfo.InvariantCulture, " rot ({0:0}, {1:0}, {2:0})", theRotation.x, theRotation.y, theRotation.z),
					theDrawn, theSelectable && !theSelectable.interactable ? " off" : ""));
			}
			foreach (Transform theChild in theObject.transform.children) {
				Show(theChild.gameObject, thePath + "/" + theChild.name, theRotation);
			}
		}

		static string Describe (Sprite theSprite, float theAlpha)
		{
			string theText = theSprite == null ? "(no sprite)" : string.Format(CultureInfo.InvariantCulture, "{0}[{1},{2},{3},{4}]",
				theSprite.texture.name, theSprite.rect.x, theSprite.rect.y, theSprite.rect.width, theSprite.rect.height);
			return theAlpha == 1 ? theText : theText + string.Format(CultureInfo.InvariantCulture, " alpha {0:0.00}", theAlpha);
		}
	}
}
