/// <summary>
/// The two start sections a run may begin on; once the follower leaves one, the other is returned
/// to the pool and both are cleared.
/// </summary>
public class RoadCretor
{
	public static Path leftStartSection;
	public static Path rightStartSection;
}
