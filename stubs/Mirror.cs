// A plain stand-in for the Mirror networking library: the whole game runs as one host, so a command or
// an rpc is a plain call and a synced value a plain field.
using System;
using UnityEngine;

namespace Mirror {
	public class SyncVarAttribute : Attribute {
	}

	public class CommandAttribute : Attribute {
		public bool requiresAuthority = true;
	}

	public class ClientRpcAttribute : Attribute {
	}

	public class NetworkBehaviour : MonoBehaviour {
		// The scene sets these: the host is the server, and it marks its own player local.
		public bool isServer = true;
		public bool isLocalPlayer = false;
	}

	public class NetworkAnimator : NetworkBehaviour {
		public void SetTrigger(string triggerName) {
			GetComponent<Animator>().SetTrigger(triggerName);
		}
	}
}
