public enum LocalScoreType
{
	Score=0, //总分
}
