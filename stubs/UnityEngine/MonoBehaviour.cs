// Stand-in for Unity: MonoBehaviour with its coroutines, and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool isAwake, isStarted;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		public void StartCoroutine (string theMethodName) => StartCoroutine(theMethodName, null);

		public void StartCoroutine (string theMethodName, object theValue)
		{
			if (!gameObject.activeInHierarchy) {
				print("Coroutine '" + theMethodName + "' couldn't be started because " + name + " is inactive");
				return;
			}
			MethodInfo theMethod = GetType().GetMethod(theMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			var theRoutine = (IEnumerator)theMethod.Invoke(this, theMethod.GetParameters().Length == 0 ? null : new[] { theValue });
			var theCoroutine = new Coroutine(this, theRoutine);
			coroutines.Add(theCoroutine);
			Player.coroutines.Add(theCoroutine);
			// Gives no Coroutine back, unlike Unity's StartCoroutine.
			theCoroutine.Step();
		}

		public void StopAllCoroutines ()
		{
			foreach (Coroutine theCoroutine in coroutines) {
				theCoroutine.isDone = true;
			}
			coroutines.Clear();
		}

		public static void print (object theMessage) => Console.WriteLine(theMessage);
	}

	public sealed class Coroutine
	{
		readonly MonoBehaviour itsOwner;
		readonly IEnumerator itsRoutine;
		float itsResumeTime;
		int itsFrame = -1;
		Func<bool> itsWaitWhile;
		internal bool isDone;

		internal Coroutine (MonoBehaviour theOwner, IEnumerator theRoutine)
		{
			itsOwner = theOwner;
			itsRoutine = theRoutine;
		}

		// Resumes the routine once its wait is over; an exception ends this coroutine alone.
		internal void Step ()
		{
			if (isDone || itsFrame == Time.frameCount || Time.time < itsResumeTime || (itsWaitWhile != null && itsWaitWhile())) return;
			itsWaitWhile = null;
			itsFrame = Time.frameCount;
			bool isRunning;
			try {
				isRunning = itsRoutine.MoveNext();
			} catch (Exception theException) {
				Console.WriteLine(theException);
				isRunning = false;
			}
			if (!isRunning) {
				isDone = true;
			} else if (itsRoutine.Current is WaitForSeconds theWait) {
				itsResumeTime = Time.time + theWait.itsSeconds;
			} else if (itsRoutine.Current is WaitWhile theWhile) {
				itsWaitWhile = theWhile.itsPredicate;
			}
			if (isDone) {
				itsOwner.coroutines.Remove(this);
			}
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float itsSeconds;
		public WaitForSeconds (float theSeconds) { itsSeconds = theSeconds; }
	}

	public sealed class WaitWhile
	{
		internal readonly Func<bool> itsPredicate;
		public WaitWhile (Func<bool> thePredicate) { itsPredicate = thePredicate; }
	}
}
