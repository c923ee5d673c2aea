/*
 * Runs a timed game where each correct answer scores more the faster it comes after the previous
 * answer. StartGame must be called first, since it creates the timer that TimeRemaining and
 * EndGame read and resets score and task start time. Each answer restarts the per-task clock.
 */
using System;
using System.IO.IsolatedStorage;

namespace MathTables.Model.Games
{
    public class SprintGame : Game
    {
        private int _currentScore;
        private TimeTaker _timeTaker;
        private DateTime _taskStart = DateTime.Now;
        
        public string CurrentScore
        {
            get { return string.Format("{0} points.", _currentScore); }
        }

        public string LastResult { get; private set; }

        public string TimeRemaining
        {
            get { return _timeTaker.TimeRemaining; }
        }

        public string Status
        {
            get { return string.Format("Correct answer is worth {0} points now.", Score()); }
        }

        public bool StartGame()
        {
            _timeTaker = new TimeTaker();
            _currentScore = 0;
            _taskStart = DateTime.Now;
            LastResult = null;

            return true;
        }

        public int GameId { get; set; }

        public int AnswerCorrect()
        {
            int score = Score();
            _currentScore += score;
            LastResult = string.Format("Correct ({0}) points.", score);
            _taskStart = DateTime.Now;
            return score;
        }

        public int AnswerIncorrect()
        {
            LastResult = "Wrong";
            _taskStart = DateTime.Now;
            return 0;
        }

        /// <summary>
        /// Returns false while time remains; once time is up it keeps the larger of the stored and
        /// current score under the SpeedPlayHighScore setting.
        /// </summary>
        public bool EndGame()
        {
            if (!_timeTaker.TimeIsUp())
                return false;

            var appsettings = IsolatedStorageSettings.ApplicationSettings;

            if (!appsettings.Contains("SpeedPlayHighScore"))
                appsettings["SpeedPlayHighScore"] = 0;

            int highscore = (int)appsettings["SpeedPlayHighScore"];
            if(_currentScore > highscore)
                appsettings["SpeedPlayHighScore"] = _currentScore;

            return true;
        }

        private int Score()
        {
            // Points are 1000 divided by four times the elapsed seconds, capped at 1000 and
            // rounded up: 2 seconds gives 125, and anything under a quarter second gives 1000.
            double result = (DateTime.Now - _taskStart).TotalSeconds * 4;

            return (int)Math.Ceiling(Math.Min(1000, 1000 / result));
        }
    }
}
