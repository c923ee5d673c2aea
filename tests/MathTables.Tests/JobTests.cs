/*
 * Drives MathTables end to end through Phone, which renders the current page's XAML as text lines
 * and numbers each tappable one. The helpers at the bottom find a line by its label or answer, tap
 * its number, and read scores, times and the task's operator back out of that text with regular
 * expressions. Every test but the first starts with CleanStart, so settings and game history left
 * by other tests do not leak in. Some tests seed the history database first through
 * AddEarlierGame. The timed checks really sleep, so the 150-second test takes that long.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using MathTables.Example;
using MathTables.Model.Games.Statistics;
using MathTables.View;
using MathTables.ViewModel;
using Xunit;

// The app is one per process, as on the phone.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MathTables.Tests
{
    // Each job as the user does it: the app started as the phone starts it, tapping what its pages' XAML shows.
    public class JobTests
    {
        [Fact]
        public void StartShowsTheMainMenu()
        {
            var app = new App();
            app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));

            // This test builds App itself rather than going through Phone, so it can check the
            // frame directly.
            Assert.IsType<MainPage>(app.RootFrame.Content);
            Assert.IsType<GameSelectorViewModel>(app.RootFrame.Content.DataContext);
            Assert.Same(app.RootFrame, app.RootVisual);
        }

        [Fact]
        public void TheKindOfCalculationChosenIsKeptAndSetsTheTasks()
        {
            var phone = CleanStart();
            Tap(phone, "settings");
            Assert.Contains("(x) Addition", phone.Show());
            Tap(phone, "Division");
            phone.Back();

            // A fresh Phone builds a new App over the same isolated store, so the Division choice
            // must survive the restart.
            phone = new Phone();
            Tap(phone, "settings");
            Assert.Contains("(x) Division", phone.Show());
            Assert.Contains("( ) Addition", phone.Show());
            phone.Back();
            Tap(phone, "Free play");
            Tap(phone, "start");
            Assert.Equal("/", Kind(phone));

            // Two backs lead from Game to GameDescription and then to the main menu.
            phone.Back();
            phone.Back();
            Tap(phone, "settings");
            Tap(phone, "All");
            phone.Back();
            Tap(phone, "Free play");
            Tap(phone, "start");
            var kinds = new HashSet<string>();
            // Each right answer brings a new task, and up to 200 tasks are drawn until all four
            // operators have appeared, so a random run that misses one kind is very unlikely.
            for (var i = 0; i < 200 && kinds.Count < 4; i++)
            {
                kinds.Add(Kind(phone));
                Answer(phone, true);
            }
            Assert.Equal(4, kinds.Count);
        }

        [Fact]
        public void APickedGameShowsItsStatisticsThenStartsOrGoesBackToTheMenu()
        {
            var phone = CleanStart();
            Tap(phone, "Free play");
            Assert.IsType<GameDescription>(phone.Page);
            // The store was just emptied, so no earlier game exists to report on.
            Assert.Contains("Statistics will be displayed after the first game.", phone.Show());
            Tap(phone, "menu");
            Assert.IsType<MainPage>(phone.Page);

            Tap(phone, "Sprint");
            Tap(phone, "start");
            Assert.IsType<Game>(phone.Page);
        }

        /// <summary>
        /// For Free play, the rows follow from RuleTests: the first two right answers are worth 50
        /// and 60, so the third is worth 70 to reach 180. The first wrong answer there costs
        /// nothing, and the restarted series begins at 50, giving 230. For Genius play, the wrong
        /// answer brings the score to 0 and the restarted series begins at 100.
        /// </summary>
        [Theory]
        [InlineData("Free play", "180 points.", "180 points.", "230 points.")]
        [InlineData("Genius play", "360 points.", "0 points.", "100 points.")]
        public void RightAnswersInARowScoreMoreAndAWrongOneStartsTheSeriesAgain(
            string game, string afterThreeRight, string afterWrong, string afterRightAgain)
        {
            var phone = CleanStart();
            Tap(phone, game);
            Tap(phone, "start");
            // The cleaned store leaves the default Addition setting, so the first task is a sum.
            Assert.Equal("+", Kind(phone));
            var answers = Answers(phone);
            Assert.Equal(9, answers.Distinct().Count());
            Assert.Single(answers, a => a == Right(phone));
            // The clock reads "n/150" and may already have ticked once, hence 149 or 150; a second
            // later it must have dropped.
            var time = Worth(phone.Show(), @"(\d+)/150");
            Assert.InRange(time, 149, 150);
            Thread.Sleep(1100);
            Assert.True(Worth(phone.Show(), @"(\d+)/150") < time);

            Answer(phone, true);
            Assert.Contains("Good!", phone.Show());
            Answer(phone, true);
            Assert.Contains("Correct again!", phone.Show());
            Answer(phone, true);
            Assert.Contains("Well done - that's 3 in a row.", phone.Show());
            Assert.Contains(afterThreeRight, phone.Show());

            Answer(phone, false);
            Assert.Contains("Wrong", phone.Show());
            Assert.Contains(afterWrong, phone.Show());
            Answer(phone, true);
            Assert.Contains(afterRightAgain, phone.Show());
        }

        [Fact]
        public void ASprintAnswerIsWorthMoreTheSoonerItComes()
        {
            var phone = CleanStart();
            Tap(phone, "Sprint");
            Thread.Sleep(1000);
            // The second waited on the description page comes before start, yet the first answer
            // must still be worth more than 250.
            Tap(phone, "start");
            Answer(phone, true);
            var first = Worth(phone.Show(), @"Correct \((\d+)\) points\.");
            Assert.True(first > 250);
            Thread.Sleep(1000);
            var now = Worth(phone.Show(), @"worth (\d+) points now\.");
            Assert.True(now < first);

            Answer(phone, true);
            var second = Worth(phone.Show(), @"Correct \((\d+)\) points\.");
            // This answer comes after "now" was read, so it can be worth at most that much.
            Assert.InRange(second, 1, now);
            Answer(phone, false);
            Assert.Contains("Wrong", phone.Show());
            // A wrong answer in Sprint leaves the total at the sum of the two right answers.
            Assert.Contains((first + second) + " points.", phone.Show());
        }

        [Fact]
        public void AGameEndsWithTheFirstAnswerAfter150SecondsAndIsWeighedAgainstEarlierOnes()
        {
            var phone = CleanStart();
            // Three rows get Ids 1 to 3: two of game 1 with settings 0 (best score 100, best
            // series 3) and one of game 2, which must not count. So this game's 50 + 60 = 110
            // beats 100 by 10, its series of 2 falls 1 short of 3, and it is stored as Id 4.
            AddEarlierGame(1, 0, 100, 3);
            AddEarlierGame(1, 0, 60, 1);
            AddEarlierGame(2, 0, 1000, 9);
            Tap(phone, "Free play");
            Tap(phone, "start");
            Answer(phone, true);
            // Past 150 seconds the game only warns; the answer after that ends it and returns to
            // GameDescription.
            Thread.Sleep(150500);
            Assert.Contains("Ending!", phone.Show());
            Answer(phone, true);

            Assert.IsType<GameDescription>(phone.Page);
            var screen = phone.Show();
            Assert.Contains("Your scored 110 points", screen);
            Assert.Contains("of 2 challenges solved.", screen);
            Assert.Contains("You achieved a series of 2 correct answers", screen);
            Assert.Contains("You have played 2 games with these settings", screen);
            Assert.Contains("You have exceeded your last highscore by 10 points.", screen);
            Assert.Contains("You fell 1 answers short of your previous best correct series.", screen);
            Assert.Equal(110, IsolatedStorageSettings.ApplicationSettings["LowIncrementHighScore"]);
            using (var context = new HistoricGameContext())
            {
                var stored = context.HistoricGames.Single(g => g.Id == 4);
                Assert.Equal(new[] { 1, 0, 110, 2 }, new[] { stored.GameId, stored.Settings, stored.Score, stored.LongestSequence });
            }
        }

        internal static void CleanStore()
        {
            // Tests rely on this folder holding the isolated store files, so deleting it clears
            // both the settings and the history database. RuleTests calls this too.
            var store = Path.Combine(AppContext.BaseDirectory, "IsolatedStore");
            if (Directory.Exists(store))
                Directory.Delete(store, true);
        }

        internal static void AddEarlierGame(int gameId, int settings, int score, int series)
        {
            using (var context = new HistoricGameContext())
            {
                // The database is created only on the first call after CleanStore, since
                // CreateDatabase throws when the file already exists.
                if (!context.DatabaseExists())
                    context.CreateDatabase();
                context.HistoricGames.InsertOnSubmit(new HistoricGame
                {
                    DateStamp = DateTime.Now, GameId = gameId, Settings = settings, Score = score, LongestSequence = series
                });
                context.SubmitChanges();
            }
        }

        private static Phone CleanStart()
        {
            CleanStore();
            return new Phone();
        }

        private static void Tap(Phone phone, string label)
        {
            // A line matches when it is "[n] " plus the whole label, with an optional "(x) " or "(
            // ) " tick state between them. First throws when no line matches, which fails the
            // test.
            var line = phone.Show().Split(Environment.NewLine)
                .First(l => Regex.IsMatch(l, @"^\[\d+\] (\(.\) )?" + Regex.Escape(label) + "$"));
            Assert.True(phone.Tap(int.Parse(line.Substring(1, line.IndexOf(']') - 1))));
        }

        private static List<string> Answers(Phone phone)
        {
            // Lines that are only a number, such as "[3] -4", are the answer buttons. The "\r?" is
            // needed because with Multiline, "$" matches only before "\n", while
            // Environment.NewLine may be "\r\n".
            return Regex.Matches(phone.Show(), @"^\[\d+\] (-?\d+)\r?$", RegexOptions.Multiline)
                .Select(m => m.Groups[1].Value).ToList();
        }

        private static string Right(Phone phone)
        {
            return ((GameViewModel)phone.Page.DataContext).CorrectResult.DisplayString;
        }

        private static void Answer(Phone phone, bool right)
        {
            // A wrong answer is the first option shown that differs from the right one, which
            // relies on the nine answers being distinct.
            var answer = right ? Right(phone) : Answers(phone).First(a => a != Right(phone));
            Tap(phone, answer);
        }

        private static string Kind(Phone phone)
        {
            // The task text puts two spaces on each side of the operator, so "7  x  8" gives "x".
            return Regex.Match(phone.Show(), @"\d  ([-+x/])  \d").Groups[1].Value;
        }

        private static int Worth(string screen, string pattern)
        {
            // When the pattern is missing, the group value is empty and int.Parse throws, failing
            // the test instead of returning 0.
            return int.Parse(Regex.Match(screen, pattern).Groups[1].Value);
        }
    }
}
