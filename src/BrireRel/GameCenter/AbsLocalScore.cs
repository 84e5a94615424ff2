/*
 * Base for leaderboard score reporters: holds the board id and score type given at construction,
 * plus the score set through SetScore.
 */
namespace BrireRel.GameCenter
{
    public abstract class AbsLocalScore : AbsReporter
    {

        protected string boardIds
        {
            get; private set;
        }
        protected LocalScoreType localScoreType;

        /// <summary>
        /// Nullable, so the score stays null until SetScore runs.
        /// </summary>
        protected long? currentScore;

        public LocalScoreType LocalScoreType
        {
            get
            {
                return this.localScoreType;
            }
        }
        protected AbsLocalScore(string id, LocalScoreType localScoreType)
        {

            this.boardIds = id;
            this.localScoreType = localScoreType;
        }

        public void SetScore(long score)
        {
            currentScore = score;

        }
    }
}
