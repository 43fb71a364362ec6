// Stands in for the engine's networking: a script with state to send, and the writer and reader it is handed.
namespace UnityEngine.Networking {
	public class NetworkBehaviour : MonoBehaviour {
		// True when something was written.
		public virtual bool OnSerialize(NetworkWriter writer, bool initialState) { return false; }
		public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }
	}

	public class NetworkWriter {
		public int Position;
	}

	public class NetworkReader {
		public int Position;

		public NetworkReader(byte[] buffer) { }
	}
}
