/// <summary>
/// One row of GameManager's level table: a role's stats at one level.
/// </summary>
public class Parameter {

	public int Lv;					//等级
	public int Hp;					//血量
	public int AttackValue;			//攻击力
	public int UpScore;				//升到下一级的分数
	public float BodyScale;			//身体缩放

	public Parameter(int lv, int hp, int attackValue, int upScore, float bodyScale) {
		Lv = lv;
		Hp = hp;
		AttackValue = attackValue;
		UpScore = upScore;
		BodyScale = bodyScale;
	}
}
