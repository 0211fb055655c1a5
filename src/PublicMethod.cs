using System.Text;

/// <summary>
/// Helpers shared by the scripts.
/// </summary>
public static class PublicMethod {

	//文字列の連結
	public static string StringBuild(params string[] parts) {
		StringBuilder sb = new StringBuilder();
		foreach (string part in parts) {
			sb.Append(part);
		}
		return sb.ToString();
	}
}
