/*
 * Checks, on the thirteen ranks read from a GameDriver's AvailableCards list, that each rank deals
 * its four suits without repeats and that its instruction and title are always picked as a matched
 * pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace KingsCupGame.Tests
{
    // The rules that drawing and dismissing a card rest on, on the thirteen ranks as PopulateDeck
    // builds them
    public class PlayingCardTests
    {
        static List<PlayingCard> Deck()
        {
            using (var driver = new GameDriver())
                return driver.Get<List<PlayingCard>>("AvailableCards");
        }

        [Fact]
        public void EachRankHandsOutItsFourSuitsOnceThenNone()
        {
            var deck = Deck();
            Assert.Equal(13, deck.Count);
            foreach (PlayingCard rank in deck)
            {
                var drawn = new List<CardSuit>();
                for (int i = 0; i < 4; i++)
                {
                    rank.chooseCard();
                    drawn.Add(rank.CurrentCard);
                }
                // Sorting both sides ignores draw order, so four draws must give each suit exactly
                // once.
                Assert.Equal(Enum.GetValues<CardSuit>().OrderBy(s => s), drawn.OrderBy(s => s));
                Assert.Empty(rank.suits);
                // A fifth draw from an emptied rank must throw rather than repeat a suit.
                Assert.Throws<ArgumentOutOfRangeException>(() => rank.chooseCard());
            }
        }

        [Fact]
        public void EveryRuleComesWithTheTitleAtItsIndex()
        {
            foreach (PlayingCard rank in Deck())
            {
                // Both lists are private, so reflection reads them; titles and instructions pair
                // up by position.
                var titles = (List<string>)typeof(PlayingCard).GetField("CardTitles", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(rank);
                var rules = (List<string>)typeof(PlayingCard).GetField("CardInstructions", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(rank);
                Assert.Equal(titles.Count, rules.Count);
                var seen = new HashSet<int>();
                for (int i = 0; i < 200; i++)
                {
                    rank.chooseInstruction();
                    // An instruction not in the list gives -1, and titles[-1] then throws, failing
                    // the test.
                    int index = rules.IndexOf(rank.CurrentInstruction);
                    Assert.Equal(titles[index], rank.CurrentTitle);
                    seen.Add(index);
                }
                // The 200 draws must between them reach every index.
                Assert.Equal(rules.Count, seen.Count);
            }
        }
    }
}
