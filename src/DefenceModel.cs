/// <summary>
/// Three archer tower models, with default underlying values 0, 1 and 2.
/// </summary>
public enum DefenceModel
{
    ArcherTower1, ArcherTower2, ArcherTower3
}
