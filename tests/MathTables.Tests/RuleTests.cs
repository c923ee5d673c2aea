/*
 * Checks the model rules directly, without Phone: the task kinds Settings draws, each builder's
 * arithmetic and answer options, Free play scoring, the numeric game statistics, and how the
 * statistics view model compares a finished game with stored history. The last theory shares the
 * isolated store and the seeding helpers with JobTests. It runs serially because of the assembly
 * attribute in that file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MathTables.Model;
using MathTables.Model.Games;
using MathTables.ViewModel;
using Xunit;

namespace MathTables.Tests
{
    // The rules that the jobs rest on.
    public class RuleTests
    {
        /// <summary>
        /// Expected kinds are in ordinal order: '+' (43), '-' (45), '/' (47) and 'x' (120), so All
        /// gives "+-/x".
        /// </summary>
        [Theory]
        [InlineData(TaskType.Addition, "+")]
        [InlineData(TaskType.Subtraction, "-")]
        [InlineData(TaskType.Multiplication, "x")]
        [InlineData(TaskType.Division, "/")]
        [InlineData(TaskType.All, "+-/x")]
        public void SettingsGiveTasksOfTheKindThatIsSet(TaskType type, string kinds)
        {
            var settings = new Settings { MathTaskType = type };
            var seen = new SortedSet<string>();
            for (var i = 0; i < 200; i++)
                seen.Add(Regex.Match(settings.GetNextTask().Task, @"\d  ([-+x/])  \d").Groups[1].Value);

            // SortedSet<string> sorts by culture by default, so the set is sorted again by ordinal
            // to match the strings above.
            Assert.Equal(kinds, string.Concat(seen.OrderBy(k => k, StringComparer.Ordinal)));
        }

        [Theory]
        [InlineData(typeof(AdditionTaskBuilder))]
        [InlineData(typeof(SubtractionTaskBuilder))]
        [InlineData(typeof(MultiplyTaskBuilder))]
        [InlineData(typeof(DivisionTaskBuilder))]
        public void EachBuilderOffersTheArithmeticOfItsTaskAmongNineDistinctAnswers(Type builder)
        {
            for (var i = 0; i < 300; i++)
            {
                // Each task is checked against arithmetic recomputed from its own text, 300 times
                // per builder to cover the random draws.
                var task = ((MathTaskBuilder)Activator.CreateInstance(builder)).Build();
                var parts = Regex.Match(task.Task, @"^(\d+)  ([-+x/])  (\d+)");
                int one = int.Parse(parts.Groups[1].Value), two = int.Parse(parts.Groups[3].Value);
                var right = parts.Groups[2].Value == "+" ? one + two
                    : parts.Groups[2].Value == "-" ? one - two
                    : parts.Groups[2].Value == "x" ? one * two
                    : one / two;
                // Integer division in the expected value is exact only because the dividend must
                // be a multiple of the divisor.
                if (parts.Groups[2].Value == "/")
                    Assert.Equal(0, one % two);

                Assert.Equal(right.ToString(), task.CorrectResult.DisplayString);
                var answers = task.ResultOptions.ToList();
                Assert.Equal(9, answers.Select(a => a.DisplayString).Distinct().Count());
                // Besides matching display strings, exactly one option must equal the correct
                // result by Equals.
                Assert.Single(answers, a => task.CorrectResult.Equals(a));
            }
        }

        [Fact]
        public void FreePlayLosesHalfOnlyPastItsGraceAndStartsEachGameAnew()
        {
            var game = new GameBuilder().BuildFor("FreePlay");
            game.StartGame();
            Assert.Equal("Let's go. Select the correct result to collect points.", game.Status);
            // Trace: right answers earn 50 and then 60; the first wrong answer is free but warns;
            // the second takes half of 110, so -55 leaves 55. The next right answer restarts the
            // series at 50.
            Assert.Equal(50, game.AnswerCorrect());
            Assert.Equal(60, game.AnswerCorrect());
            Assert.Equal(0, game.AnswerIncorrect());
            Assert.Equal("That was wrong, careful or you'll lose points", game.Status);
            Assert.Equal(-55, game.AnswerIncorrect());
            Assert.Equal("D'oh - You just lost points", game.Status);
            Assert.Equal("55 points.", game.CurrentScore);
            Assert.Equal(50, game.AnswerCorrect());
            Assert.False(game.EndGame());

            // A new start must reset the score, the last result and the series, so the first right
            // answer is worth 50 again.
            game.StartGame();
            Assert.Equal("0 points.", game.CurrentScore);
            Assert.Equal("", game.LastResult);
            Assert.Equal(50, game.AnswerCorrect());
        }

        [Fact]
        public void GameStatisticsCountTasksSeriesAndPoints()
        {
            var statistics = new GameStatisticsNumeric();
            statistics.NotifyCorrect(50, true);
            statistics.NotifyCorrect(60, true);
            statistics.NotifyCorrect(0, false);
            statistics.NotifyCorrect(-55, false);
            statistics.NotifyCorrect(50, true);

            // Five tasks with three right give 0.6, and the longest run is the first two. Points
            // won add only the right answers: 50 + 60 + 50 = 160. The total also subtracts 55: 160
            // - 55 = 105.
            Assert.Equal(5, statistics.TotalTasks);
            Assert.Equal(0.6, statistics.PercentCorrect, 3);
            Assert.Equal(2, statistics.LongestCorrectSequence);
            Assert.Equal(160, statistics.TotalPointsWon);
            Assert.Equal(105, statistics.TotalPoints);
        }

        [Theory]
        [InlineData(0, 0, "You have not played with these settings before.", "", "")]
        [InlineData(100, 1, "You have played 2 games with these settings",
            "You have exceeded your last highscore by 10 points.",
            "You have increased your previous best series of correct answers by 1.")]
        [InlineData(110, 2, "You have played 2 games with these settings",
            "You have matched your last highscore.",
            "You have matched your best seriries of correct answers.")]
        [InlineData(200, 5, "You have played 2 games with these settings",
            "You fell 90 points short of your last highscore.",
            "You fell 3 answers short of your previous best correct series.")]
        public void StatisticsWeighAGameAgainstEarlierOnesOfTheSameGameAndSettings(
            int bestScore, int bestSeries, string timesPlayed, string highscore, string series)
        {
            JobTests.CleanStore();
            var settings = (int)new Settings().MathTaskType;
            // A game-2 row with the same settings and a game-1 row with other settings are both
            // worth 1000 and 9, so any row above their best that leaks into the comparison would
            // show.
            JobTests.AddEarlierGame(2, settings, 1000, 9);
            JobTests.AddEarlierGame(1, (settings + 1) % 5, 1000, 9);
            if (bestScore > 0)
            {
                // The 10-point row comes after the best one, so the rows show that the "last
                // highscore" text compares against the best score, 100, 110 or 200, and not the
                // latest. Each case counts 2 games.
                JobTests.AddEarlierGame(1, settings, bestScore, bestSeries);
                JobTests.AddEarlierGame(1, settings, 10, 1);
            }

            var statistics = new GameStatisticsViewModel();
            Assert.Equal("Statistics will be displayed after the first game.", statistics.Score);
            // These three results make a score of 110 with a best series of 2, which the rows
            // compare against: 110 - 100 = 10 over, 200 - 110 = 90 short, and 5 - 2 = 3 answers
            // short.
            statistics.Solved(50, true);
            statistics.Solved(60, true);
            statistics.Solved(0, false);
            statistics.GameEnded(new GameBuilder().BuildFor("FreePlay"));

            Assert.Equal("Your scored 110 points", statistics.Score);
            Assert.Equal("You achieved a series of 2 correct answers", statistics.ConsecutiveCorrect);
            Assert.Equal(timesPlayed, statistics.TimesPlayed);
            Assert.Equal(highscore, statistics.Highscore);
            Assert.Equal(series, statistics.BestSequenceExcess);
        }
    }
}
