namespace ActTransmission {
	/// <summary>
	/// One field of a log sent to the server.
	/// </summary>
	public class PostData {
		public string name;
		public string value;

		public PostData(string name, object value) {
			this.name = name;
			this.value = value.ToString();
		}
	}
}
