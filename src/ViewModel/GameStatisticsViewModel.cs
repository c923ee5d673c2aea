/*
 * Supplies bindable result texts for the game in progress and for comparison with earlier games
 * stored in a local database. Solved feeds each answer into the current game's tally and refreshes
 * the current-game texts; GameEnded reads the history and then saves this game. Earlier games are
 * matched by game id and the task type from Settings, and because the history is read before the
 * insert, the count and best values cover earlier games only. StartNewGame resets only the current
 * tally; the historic fields keep their values until the next GameEnded.
 */
using System;
using System.ComponentModel;
using System.Linq;
using MathTables.Model;
using MathTables.Model.Games;
using MathTables.Model.Games.Statistics;

namespace MathTables.ViewModel
{
    public class GameStatisticsViewModel : INotifyPropertyChanged
    {
        private GameStatisticsNumeric _currentGame =
            new GameStatisticsNumeric();
        private int _timesPlayed;
        private int _pastLongestSeries;
        private int _pastHighScore;

        public void StartNewGame()
        {
            _currentGame = new GameStatisticsNumeric();
            UpdateProperties();
        }

        public string Score
        {
            get
            {
                if (_currentGame.TotalTasks > 0)
                    return string.Format("Your scored {0} points", _currentGame.TotalPoints);

                return "Statistics will be displayed after the first game.";
            }
        }

        public string Calculations
        {
            get
            {
                // P0 formats the ratio as a whole percentage, so 0.75 shows as 75 percent;
                // argument 1 is the percentage and argument 0 the task count.
                if (_currentGame.TotalTasks > 0)
                    return string.Format(
                        "{1:P0} of {0} challenges solved.",
                        _currentGame.TotalTasks,
                        _currentGame.PercentCorrect);

                return "";
            }
        }

        public string ConsecutiveCorrect
        {
            get
            {
                // A single correct answer is not reported as a series.
                if (_currentGame.TotalTasks > 0 && _currentGame.LongestCorrectSequence > 1)
                    return string.Format(
                        "You achieved a series of {0} correct answers",
                        _currentGame.LongestCorrectSequence);

                return "";
            }
        }

        public string TimesPlayed
        {
            get
            {
                // A positive count takes the first branch; zero and the -1 set when reading
                // history fails take the last.
                if (_timesPlayed > 0)
                    return string.Format("You have played {0} games with these settings", _timesPlayed);

                if (_timesPlayed == 1)
                    return string.Format("This was the first game with these settings.");

                return "You have not played with these settings before.";
            }
        }

        public string Highscore
        {
            get
            {
                // Comparisons need more than one earlier game with these settings.
                if (_timesPlayed > 1)
                {
                    if (_currentGame.TotalPoints > _pastHighScore)
                        return string.Format("You have exceeded your last highscore by {0} points.", _currentGame.TotalPoints - _pastHighScore);

                    if (_currentGame.TotalPoints < _pastHighScore)
                        return string.Format("You fell {0} points short of your last highscore.", _pastHighScore - _currentGame.TotalPoints);

                    return string.Format("You have matched your last highscore.");
                }

                return "";
            }
        }

        public string BestSequenceExcess
        {
            get
            {
                // Same rule as Highscore, applied to the longest run of correct answers.
                if (_timesPlayed > 1)
                {
                    if (_currentGame.LongestCorrectSequence > _pastLongestSeries)
                        return string.Format(
                            "You have increased your previous best series of correct answers by {0}.",
                            _currentGame.LongestCorrectSequence - _pastLongestSeries);

                    if (_currentGame.LongestCorrectSequence < _pastLongestSeries)
                        return string.Format(
                            "You fell {0} answers short of your previous best correct series.",
                            _pastLongestSeries - _currentGame.LongestCorrectSequence);

                    return string.Format("You have matched your best seriries of correct answers.");
                }
                
                return "";
            }
        }

        public void Solved(int score, bool correct)
        {
            // Score and correctness go to the tally first so the refreshed texts read the new
            // totals.
            _currentGame.NotifyCorrect(score, correct);
            UpdateProperties();
        }

        /// <summary>
        /// History must be read before this game is stored, or it would be counted and compared
        /// against itself.
        /// </summary>
        public void GameEnded(Game game)
        {
            UpdateHistoricProperties(game);
            StoreThisGame(game);
        }

        private void StoreThisGame(Game game)
        {
            using (var ctx = new HistoricGameContext())
            {
                
                // The database is created on first use.
                if (!ctx.DatabaseExists())
                    ctx.CreateDatabase();

                var historicGame = new HistoricGame()
                {
                    DateStamp = DateTime.Now,
                    Settings = (int)new Settings().MathTaskType,
                    GameId = game.GameId,
                    LongestSequence = _currentGame.LongestCorrectSequence,
                    Score = _currentGame.TotalPoints
                };

                ctx.HistoricGames.InsertOnSubmit(historicGame);
                ctx.SubmitChanges();
            }
        }

        private void UpdateHistoricProperties(Game game)
        {
            var sammeAktivitet = new System.Collections.Generic.List<HistoricGame>();

            // Max throws on an empty list, so with no earlier games, or any failure reading them,
            // _timesPlayed ends as -1 and the past best values keep whatever they held.
            try
            {
                var settingsId = (int)new Settings().MathTaskType;

                using (var ctx = new HistoricGameContext())
                {
                    sammeAktivitet = ctx.HistoricGames.Where(x => x.GameId == game.GameId && x.Settings == settingsId).ToList();
                }

                _timesPlayed = sammeAktivitet.Count();
                _pastHighScore = sammeAktivitet.Max(x => x.Score);
                _pastLongestSeries = sammeAktivitet.Max(x => x.LongestSequence);
            }
            catch (Exception)
            {
                _timesPlayed = -1;
            }

            // Only the comparison texts change here; the current-game texts are refreshed by
            // Solved and StartNewGame.
            RaisePropertyChanged("TimesPlayed");
            RaisePropertyChanged("BestSequenceExcess");
            RaisePropertyChanged("Highscore");
        }

        private void UpdateProperties()
        {
            RaisePropertyChanged("Score");
            RaisePropertyChanged("Calculations");
            RaisePropertyChanged("ConsecutiveCorrect");
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            // Handlers are optional; with none attached nothing is raised.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
