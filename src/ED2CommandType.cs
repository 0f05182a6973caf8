/// <summary>Types of the lockstep frame commands (FrameCommandData.type).</summary>
public enum ED2CommandType
{
    Invalid = 0,
    UseActiveSkill = 1,
}
