public class AutoDlhua
{
    public enum myPosition
    {
        /// <summary>
        /// The player's default autoTurnerGivenPos: no lane is given for the runner after a
        /// rebirth. Given lanes are LeftRightStatus values.
        /// </summary>
        newpos = -2,
    }
}
