/// <summary>
/// Skills offered in battle; each damage value is fixed from the player's mAtk when the table is
/// first accessed.
/// </summary>
class SkillList
{
    //スキル
    public static Skill[] SkillNumberList = new Skill[]{

    new Skill("グーパンチ",Chara.Charas[0].mAtk*1.5f,7,false),
    new Skill("チョーキック",Chara.Charas[0].mAtk*2,15,false),
    new Skill("回し蹴り",Chara.Charas[0].mAtk * 3,25,true),
    new Skill("必殺 オールシャキン",Chara.Charas[0].mAtk*15,50,true),
    new Skill("超必殺 ジャキンジャキン",Chara.Charas[0].mAtk*35,100,false)
    };
}
