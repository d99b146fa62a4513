/*
 * Shows the header object and all its children on entry and hides them on exit, each after the
 * base handling.
 */
using UnityEngine;

public class TeamHeader : ShellHeader {

	#region Base Class Members
		public override void OnEnter() {
			
			base.OnEnter();
			
			gameObject.SetActiveRecursively( true );
		}
		
		public override void OnExit() {
			
			base.OnExit();
			
			gameObject.SetActiveRecursively( false );
		}
	#endregion
}
