/// <summary>
/// The running bundle version.
/// </summary>
public class TrackedBundleVersion {
	public class BundleVersion {
		public string version;

		public BundleVersion(string version) {
			this.version = version;
		}
	}

	public BundleVersion current = new BundleVersion("1.0.0.9");
}
