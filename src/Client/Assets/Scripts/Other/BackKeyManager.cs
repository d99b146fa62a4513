/*
 * Keeps one shared list of open popups sorted by ascending depth and turns an Escape release into
 * either closing the last popup or a scene-level action. Depth is the popup's distance from a
 * reference UI object, or a count-based value when none is set. Init must run before Instance is
 * used; Instance is null until then, and every instance method goes through _instance.
 * CheckBackKey is the per-frame entry point, leading to BackClickInMain or BackClickInMenu and
 * then ProcessPopups. ProcessPopups only reads the last entry: entries leave the list only through
 * RemoveFromStack or PopAllFromStack.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackKeyManager
{
		/// <summary>
		/// Reference object for depth; while null, CalcDistBetween returns -1 and new popups get
		/// count-based depths instead.
		/// </summary>
		GameObject UIRefCam;

		private static BackKeyManager _instance;

		/// <summary>
		/// One list entry; _type is the runtime class name of the object's UIDialog component, or
		/// empty, and is what ProcessPopups matches on.
		/// </summary>
		public class PopupStruct
		{
				public float _depth;
				public string _type;
				public GameObject _obj;

				public PopupStruct (GameObject go, string pType, float depth)
				{
						_obj = go;
						_type = pType;
						_depth = depth;
				}
		}
	

		/// <summary>
		/// Sorted by ascending _depth, so the last entry, the largest depth, is the one back
		/// handling acts on.
		/// </summary>
		List<PopupStruct> _stack;

		public static BackKeyManager Instance {
				get { return _instance;}
		}

		/// <summary>
		/// Repeat calls do nothing, so the list and reference camera survive later calls.
		/// </summary>
		public static void Init ()
		{
				if (_instance == null) {
						_instance = new BackKeyManager ();
						_instance._stack = new List<PopupStruct> ();
						_instance.UIRefCam = null;
				}
		}

		/// <summary>
		/// Duplicates are ignored: an object already listed keeps its original entry and depth.
		/// </summary>
		public void AddToStack (GameObject obj)
		{
				if (_instance.Find (obj) == false) {
						_instance.AddToStackImpl (obj);	
				}
		}

		public void RemoveFromStack (GameObject obj)
		{
				_instance.RemoveImpl (obj);
		}

		/// <summary>
		/// Appends when the list is empty or the new depth is at least the last one, so equal
		/// depths at the end keep arrival order; e.g. [1,3] plus 3 gives [1,3,3], while plus 2 goes
		/// to InsertImpl.
		/// </summary>
		void AddToStackImpl (PopupStruct ps)
		{
				if (_instance._stack.Count == 0) {
						_instance._stack.Add (ps);
				} else if (_instance._stack [_instance._stack.Count - 1]._depth <= ps._depth) {
						_instance._stack.Add (ps);
				} else {
						_instance.InsertImpl (ps._depth, ps);
				}
		}

		void AddToStackImpl (GameObject obj)
		{
				// Stays empty without a UIDialog; an empty type matches no branch in
				// ProcessPopups, so back on such a popup only plays the sound.
				string type = string.Empty;
				if (obj.GetComponent<UIDialog>() != null)
						type = obj.GetComponent<UIDialog>().GetType().ToString();
				
				float distFromRefCam = _instance.CalcDistBetween (obj);

				PopupStruct ps = new PopupStruct (obj, type, -1f);
				if (distFromRefCam == -1f) {
						// Count-based fallback: with 2 entries the new popup gets depth 3, placing
						// it after earlier fallback entries.
						distFromRefCam = _instance._stack.Count + 1;
				}
				ps._depth = distFromRefCam;				

				_instance.AddToStackImpl (ps);
		}

		/// <summary>
		/// Removes only the first match; the break is required because changing a List while
		/// enumerating it makes the next step of foreach throw. Depth is compared with exact float
		/// equality.
		/// </summary>
		void RemoveImpl (float depth)
		{
				foreach (PopupStruct s in _instance._stack) {
						if (s._depth == depth) {
								_instance._stack.Remove (s);
								break;
						}
				}
		}

		void RemoveImpl (string strType)
		{
				foreach (PopupStruct s in _instance._stack) {
						if (s._type == strType) {
								_instance._stack.Remove (s);
								break;
						}
				}
		}	

		void RemoveImpl (GameObject objFind)
		{
				foreach (PopupStruct s in _instance._stack) {
						if (s._obj == objFind) {
								_instance._stack.Remove (s);
								break;
						}
				}
		}

		/// <summary>
		/// Matches by object identity, the same test RemoveImpl(GameObject) uses.
		/// </summary>
		bool Find (GameObject objFind)
		{
				bool ret = false;
				foreach (PopupStruct s in _instance._stack) {
						if (s._obj == objFind) {
								ret = true;
								break;
						}
				}
				return ret;
		}

		/// <summary>
		/// Returns the last entry without removing it, or null when the list is empty.
		/// </summary>
		public PopupStruct PopFromStack ()
		{
				return _instance.PopFromStackImpl ();
		}

		public void PopAllFromStack ()
		{
				if (_instance._stack.Count == 0)
						return;
				_instance._stack.Clear ();
		}

		void InsertImpl (float depth, PopupStruct ps)
		{
				// Called only with a non-empty list and a depth below the last entry's. The search
				// starts mid-list and walks one index at a time toward the slot, not by halving.
				// E.g. [1,4,6] inserting 5: loc 1 holds 4 < 5 and loc 2 holds 6 ≥ 5, so 5 goes to
				// index 2.
				int loc = _instance._stack.Count / 2;
				Debug.Log ("BKM --> stack count --> " + _instance._stack.Count);
				for (int i = 0; i < _instance._stack.Count; i++) {
						Debug.Log ("BKM --> index --> " + i + " --> depth is --> " + _instance._stack [i]._depth);
				}
				while (true) {
						Debug.Log ("BKM --> loc is --> " + loc);
						// Entry below the new depth: the slot is to the right.
						if (_instance._stack [loc]._depth < depth) {
								if (loc + 1 >= _instance._stack.Count) {
										_instance._stack.Add (ps);
										break;
								} else {
										if (_instance._stack [loc + 1]._depth >= depth) {
												_instance._stack.Insert (loc + 1, ps);
												break;
										} else {
												loc += 1;
												if (loc > _instance._stack.Count)
														loc = _instance._stack.Count - 1;
												continue;
										}
								}
						} else if (_instance._stack [loc]._depth > depth) {
								// Entry above the new depth: walk left. E.g. [1,4,6] inserting
								// 0.5: loc 1 holds 4, loc 0 holds 1 > 0.5, loc becomes 0, and then
								// loc-1 < 0 inserts at the front.
								if (loc - 1 < 0) {
										_instance._stack.Insert (0, ps);
										break;
								} else {
										if (_instance._stack [loc - 1]._depth <= depth) {
												_instance._stack.Insert (loc, ps);
												break;
										} else {
												if (loc == 1) {
														loc = 0;
												} else
														loc -= 1;
												Debug.Log ("BKM --> new loc is --> " + loc);
												if (loc < 0)
														loc = 0;
												continue;
										}
								}
						} else {
								// Equal depth goes before the matching entry, unlike the append
								// path, which puts it after an equal last entry.
								_instance._stack.Insert (loc, ps);
								break;
						}
				}
		}

		PopupStruct PopFromStackImpl ()
		{                
				if (_instance._stack.Count == 0) {
						return null;
				}                
				return _instance._stack [_instance._stack.Count - 1];                
		}

		void ProcessPopups ()
		{
				// Each branch fetches the component named by _type and calls its close-style
				// method; a type that matches no branch does nothing.
				PopupStruct ps = _instance.PopFromStack ();
				if (ps == null) {
						CheckBackKey ();
						return;
				}

				if (ps._type == "DialogBatterInfo") {
						ps._obj.GetComponent<DialogBatterInfo> ().HitAction ();
				} else if (ps._type == "DialogChange") {
						ps._obj.GetComponent<DialogChange> ().BackAction ();
				} else if (ps._type == "DialogPause") {
						ps._obj.GetComponent<DialogPause> ().ResumeAction ();
				} else if (ps._type == "DialogPitcherInfo") {
						ps._obj.GetComponent<DialogPitcherInfo> ().ThrowAction ();
				} else if (ps._type == "DialogPurchase") {
						ps._obj.GetComponent<DialogPurchase> ().CloseAction ();
				} else if (ps._type == "DialogDailyTask") {
						ps._obj.GetComponent<DialogDailyTask> ().Close ();
				} else if (ps._type == "DialogDraftSpin") {
						ps._obj.GetComponent<DialogDraftSpin> ().Close ();
				} else if (ps._type == "DialogField") {
						ps._obj.GetComponent<DialogField> ().CloseAction ();
				} else if (ps._type == "DialogFieldLevel") {
						ps._obj.GetComponent<DialogFieldLevel> ().Close ();
				} else if (ps._type == "DialogGetLevelUp") {
						ps._obj.GetComponent<DialogGetLevelUp> ().Close ();
				} else if (ps._type == "DialogGetPlayer") {
						ps._obj.GetComponent<DialogGetPlayer> ().Close ();
				} else if (ps._type == "DialogPlayerInfo") {
						ps._obj.GetComponent<DialogPlayerInfo> ().Close ();
				} else if (ps._type == "DialogRequest") {
						ps._obj.GetComponent<DialogRequest> ().Close ();
				} else if (ps._type == "DialogResult") {
						ps._obj.GetComponent<DialogResult> ().Close ();
				} else if (ps._type == "DialogRules") {
						ps._obj.GetComponent<DialogRules> ().Close ();
				} else if (ps._type == "DialogSeasonRank") {
						ps._obj.GetComponent<DialogSeasonRank> ().Close ();
				} else if (ps._type == "DialogSwapPlayer") {
						ps._obj.GetComponent<DialogSwapPlayer> ().Close ();
				} else if (ps._type == "DialogTeamManager") {
						ps._obj.GetComponent<DialogTeamManager> ().Close ();
				
				} else if (ps._type == "DialogSetting") {
						ps._obj.GetComponent<DialogSetting>().CloseAction();
				} else if (ps._type == "DialogMonthSale") {
						ps._obj.GetComponent<DialogMonthSale> ().CloseAction ();
				} else if (ps._type == "DialogWeekSale") {
						ps._obj.GetComponent<DialogWeekSale> ().CloseAction ();
				} else if (ps._type == "DialogExitGame") {
						ps._obj.GetComponent<DialogExitGame> ().NoAction ();
				} else if (ps._type == "DialogRate") {
						ps._obj.GetComponent<DialogRequest> ().NoAction ();
				} else if (ps._type == "DialogLose") {
						ps._obj.GetComponent<DialogLose> ().Close ();
				} else if (ps._type == "DialogVideoReward") {
						ps._obj.GetComponent<DialogVideoReward> ().Close ();
				}
		}

		public void BackClickInMenu ()
		{
				// With no popups, back goes to ShellManager; otherwise the back sound plays and
				// the last popup is handled.
				if (_instance._stack.Count == 0) {
						ShellManager.instance.BackPressed ();
				} else {
						MonoInstance<AudioManager>.instance.PlaySound (SoundIds.ButtonBack);

						_instance.ProcessPopups ();
				}

		}

		public void BackClickInMain ()
		{
				// In the main scene, with no popups, back opens pause; otherwise the popup is
				// handled only when UIPlaying.ProposeClick(null) returns true.
				if (_instance._stack.Count == 0) {
						GameplayManager.Instance.ShowPause ();
				} else {
				

						if (MonoInstance<UIPlaying>.instance.ProposeClick (null) == true) {
								_instance.ProcessPopups ();
						}
				}
		}

		public void CheckBackKey ()
		{
				// GetKeyUp is true only on the frame the key is released, so this must be polled
				// every frame. A shown fullscreen platform overlay takes priority, and scenes
				// other than main and menu are ignored.
				if (Input.GetKeyUp (KeyCode.Escape)) {
						if (Platform.IsFullScreenSmallShowing ()) {
								Platform.HideFullScreenSmall ();
								return;
						}
						
						if (Application.loadedLevelName.Equals ("main") == true)
								BackClickInMain ();
						else if (Application.loadedLevelName.Equals ("menu") == true)
								BackClickInMenu ();
				}
		}

		float CalcDistBetween (GameObject popup)
		{
				// Distance is never negative, so -1 cannot collide with a real result.
				if (_instance.UIRefCam == null)
						return -1f;

				float distBetween = Mathf.Abs (Vector3.Distance (popup.transform.position, _instance.UIRefCam.transform.position));
				return distBetween;
		}


		/// <summary>
		/// Affects only popups added afterward; depths already stored are not recomputed.
		/// </summary>
		public void SetUIReferenceCamera (GameObject cam)
		{
				_instance.UIRefCam = cam;
		}
}
