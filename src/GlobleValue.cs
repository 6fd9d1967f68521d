public class GlobleValue {

	// A placeholder for the ads application ID.
	public static string applicationId = "ca-app-pub-0000000000000000/0000000000";
}
