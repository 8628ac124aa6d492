/// <summary>
/// Holds five integer settings with defaults 255, 12, 96, 10 and 4, plus one shared default
/// instance built from those values. Equality compares all five values in order; the same reference
/// or two nulls are equal, and exactly one null is not. GetHashCode folds the five values in the
/// same order, multiplying the running total by a fixed constant before adding each, so instances
/// that compare equal hash alike. Because the setters are public and GetDefault returns one shared
/// object, a change made through it is seen by every later caller of GetDefault.
/// </summary>
internal sealed class ProfileSettings : System.IEquatable<ProfileSettings>
{
    private int firstSetting = 255;

    private int secondSetting = 12;

    private int thirdSetting = 96;

    private int fourthSetting = 10;

    private int fifthSetting = 4;

    public ProfileSettings()
    {
    }
    private static readonly ProfileSettings defaultSettings = new();
    public int GetFirstSetting() { return firstSetting; }
    public void SetFirstSetting(int value) { firstSetting = value; }
    public int GetSecondSetting() { return secondSetting; }
    public void SetSecondSetting(int value) { secondSetting = value; }
    public int GetThirdSetting() { return thirdSetting; }
    public void SetThirdSetting(int value) { thirdSetting = value; }
    public int GetFourthSetting() { return fourthSetting; }
    public void SetFourthSetting(int value) { fourthSetting = value; }
    public int GetFifthSetting() { return fifthSetting; }
    public void SetFifthSetting(int value) { fifthSetting = value; }
    public static ProfileSettings GetDefault() { return defaultSettings; }
    public override bool Equals(object obj) { return AreEqual(this, obj as ProfileSettings); }
    public bool Equals(ProfileSettings other) { return AreEqual(this, other); }
    public static bool AreEqual(ProfileSettings left, ProfileSettings right)
    {
        if (ReferenceEquals(left, right)) return true;
        if (((object)left == null) || ((object)right == null)) return false;
        return left.GetFirstSetting() == right.GetFirstSetting() && left.GetSecondSetting() == right.GetSecondSetting() && left.GetThirdSetting() == right.GetThirdSetting() && left.GetFourthSetting() == right.GetFourthSetting() && left.GetFifthSetting() == right.GetFifthSetting();
    }

    public override int GetHashCode() => (((((((-8832819) + GetFirstSetting().GetHashCode()) * (-1521134295)) + GetSecondSetting().GetHashCode()) * (-1521134295)) + GetThirdSetting().GetHashCode()) * (-1521134295) + GetFourthSetting().GetHashCode()) * (-1521134295) + GetFifthSetting().GetHashCode();
}
