// Stands in for the engine's networking: a script with state to send, and the byte buffers it writes and reads.
using System;
using System.Collections.Generic;

namespace UnityEngine.Networking {
	public class NetworkBehaviour : MonoBehaviour {
		// True when something was written.
		public virtual bool OnSerialize(NetworkWriter writer, bool initialState) { return false; }
		public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }
	}

	public class NetworkWriter {
		List<byte> buffer = new List<byte>();

		public int Position { get { return buffer.Count; } }

		public void Write(int value) { buffer.AddRange(BitConverter.GetBytes(value)); }

		public byte[] ToArray() { return buffer.ToArray(); }
	}

	public class NetworkReader {
		byte[] buffer;
		public int Position;

		public NetworkReader(byte[] buffer) { this.buffer = buffer; }

		public int ReadInt32() {
			int value = BitConverter.ToInt32(buffer, Position);
			Position += 4;
			return value;
		}
	}
}
