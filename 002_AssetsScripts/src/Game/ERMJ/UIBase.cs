/*
 * Base for UI behaviours. On Awake it caches the transform, then fills each public field from a
 * child object with the same name, then calls OnPostAwake. It also offers short wrappers over
 * EventMono's dispatch and listener methods.
 */
using System;
using UnityEngine;
using foundation;

namespace Assets.Scripts.Game.ERMJ {
	public class UIBase : EventMono {
		protected Transform trCache;
		[NotInject]
		public string panelName = "";
		void Awake () {
			// The order matters: AutoInject searches under trCache, so OnPreAwake must set it
			// first, and an override that skips the base call leaves it unset.
			OnPreAwake ();
			AutoInject ();
			OnPostAwake ();
		}

		public virtual void OnPreAwake(){
			trCache = transform;
		}

		public virtual void OnPostAwake(){
			
		}

		private void AutoInject(){
			// GetFields with no flags returns public fields only, including those declared in
			// subclasses.
			var fies = GetType().GetFields ();
			var length = fies.Length;
			for (int i = 0; i < length; i++) {
				var field = fies [i];
				//默认不注入
				if (field.GetCustomAttributes(typeof(NotInject), true).Length > 0) {
					continue;
				}
				var name = field.Name;
				var tran = GameObjectUtils.SearchChild(trCache, name);
				// If no child has the field's name, the field keeps its current value.
				if (tran) {
					if (field.FieldType == typeof(GameObject)) {
						field.SetValue (this, tran.gameObject);
					} else {
						// Non-GameObject fields take the component of the field's type on the
						// found child.
						var com = tran.GetComponent (field.FieldType);
						field.SetValue (this, com);
					}
				}
			}
		}

		public void SendEvent(string type,object param){
			simpleDispatch (type, param);
		}

		public void RegisterAction(string type,Action<EventX> listener){
			addEventListener (type, listener);
		}

		public void RemoveAction(string type,Action<EventX> listener){
			removeEventListener (type, listener);
		}
	}
}
