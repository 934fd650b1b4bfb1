/// <summary>
/// Holds one skill's name, damage dealt, MP cost and whether it hits every listed enemy.
/// </summary>
class Skill
{
    public string Name;
    public float Rate;
    public int PullMP;
    public bool All;

    public Skill(string name, float rate, int pullmp, bool all)
    {
        Name = name;
        Rate = rate;
        PullMP = pullmp;
        All = all;
    }
}
