/*
 * Unit tests for small helpers: Randomizer draws, normalizeFloat, the '|'-ended int list strings,
 * Save serialization, lookup of a Saver by ID, object serialization, and the Utilities range,
 * remap and comma-split functions. None of them needs a Game, but the Randomizer tests seed
 * UnityEngine.Random first. The assembly attribute below turns off parallel test runs for the
 * whole assembly. The other test classes rely on that, because Game writes shared statics:
 * Application.persistentDataPath, Debug.output and the Random seed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Xunit;
using Zalmera;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zalmera.Tests
{
    public class HelperTests
    {
        [Fact]
        public void RandomizerHandsOutEachNumberOnceThenThrowsUntilReset()
        {
            // Seeding fixes the draw order, though the test sorts the draws and checks only the
            // set.
            UnityEngine.Random.InitState(7);
            Randomizer r = new Randomizer(7, 3);
            List<int> drawn = new List<int>();
            for (int i = 0; i < 5; i++) drawn.Add(r.getRandom());
            drawn.Sort();

            // With arguments 7 and 3 the draws are 3 to 7, both bounds included, five numbers with
            // no repeats.
            Assert.Equal(new[] { 3, 4, 5, 6, 7 }, drawn);
            Assert.Equal(0, r.nrLeft);
            // Once all numbers are drawn, getRandom() throws Exception, while getRandom(true) does
            // not throw.
            Assert.Throws<Exception>(() => r.getRandom());
            r.getRandom(true);

            r.reset();
            // reset makes all five numbers available again.
            Assert.Equal(5, r.nrLeft);
            Assert.InRange(r.getRandom(), 3, 7);
        }

        [Fact]
        public void RandomizerSemiNeverRepeatsTheLastNumber()
        {
            UnityEngine.Random.InitState(1);
            Randomizer r = new Randomizer(1, 2);
            // In the range 1 to 2, never repeating the last number means getSemi strictly
            // alternates over the 20 draws.
            int last = r.getSemi();
            for (int i = 0; i < 20; i++)
            {
                int next = r.getSemi();
                Assert.NotEqual(last, next);
                last = next;
            }

            // With a range of one number, getSemi returns that number again and again, so the
            // no-repeat rule gives way when there is no other choice.
            Randomizer one = new Randomizer(4, 4);
            Assert.Equal(4, one.getSemi());
            Assert.Equal(4, one.getSemi());
        }

        [Fact]
        public void NormalizeFloatPacksDecimals()
        {
            // The result is the float times 10 to the given power as an int: 3.14159 with 2 gives
            // 314, and 2 with 3 gives 2000.
            Assert.Equal(314, Randomizer.normalizeFloat(3.14159f, 2));
            Assert.Equal(2000, Randomizer.normalizeFloat(2f, 3));

            // A culture with a comma as the decimal separator must give the same 314. The finally
            // block puts the thread's culture back so the change cannot leak into other tests.
            CultureInfo before = CultureInfo.CurrentCulture;
            CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ",";
            CultureInfo.CurrentCulture = comma;
            try
            {
                Assert.Equal(314, Randomizer.normalizeFloat(3.14159f, 2));
            }
            finally
            {
                CultureInfo.CurrentCulture = before;
            }
        }

        [Fact]
        public void IntListRoundTripsThroughItsString()
        {
            string s = Utils.ConvertIntListToString(new List<int> { 3, 7, -1 });

            // Every number, the last one included, is followed by '|'. An empty list round-trips
            // to an empty list, and a field that is not a number throws FormatException.
            Assert.Equal("3|7|-1|", s);
            Assert.Equal(new List<int> { 3, 7, -1 }, Utils.ConvertStringToIntList(s));
            Assert.Empty(Utils.ConvertStringToIntList(Utils.ConvertIntListToString(new List<int>())));
            Assert.Throws<FormatException>(() => Utils.ConvertStringToIntList("3|x|"));
        }

        [Fact]
        public void SaveSerializesAndComesBackWithItsValues()
        {
            Save save = new Save();
            save.intDictionary["hearts"] = 4;
            save.boolDictionary["boolKey"] = true;
            save.floatDictionary["x2"] = 1.5f;
            save.stringDictionary["objects"] = "2|";

            // Serialize and Deserialize round-trip a Save through a string.
            Save back = Utils.Deserialize<Save>(Utils.Serialize(save));

            Assert.Equal(4, back.intDictionary["hearts"]);
            Assert.True(back.boolDictionary["boolKey"]);
            Assert.Equal(1.5f, back.floatDictionary["x2"]);
            Assert.Equal("2|", back.stringDictionary["objects"]);
            // "stringKey" reads "empty" although it was never set, so a new Save starts with
            // default entries.
            Assert.Equal("empty", back.stringDictionary["stringKey"]);
            // A string of only spaces deserializes to null instead of throwing.
            Assert.Null(Utils.Deserialize<Save>("  "));
            // Adding "intKey" throws ArgumentException, so a new Save already holds that key.
            Assert.Throws<ArgumentException>(() => new Save().intDictionary.Add("intKey", 1));
        }

        [Fact]
        public void SaverIndexIsFoundByID()
        {
            List<Saver> savers = new List<Saver> { new Saver { ID = 3 }, new Saver { ID = 9 } };

            // The lookup matches Saver.ID, not the list position: 9 is found, 4 is not, and an
            // empty list finds nothing.
            Assert.True(Utils.SaverContainsIndex(savers, 9));
            Assert.False(Utils.SaverContainsIndex(savers, 4));
            Assert.False(Utils.SaverContainsIndex(new List<Saver>(), 0));
        }

        [Fact]
        public void ObjectSerializationRoundTripsThroughBase64()
        {
            string text = Utilities.SerializeObject(new List<int> { 1, 2 });

            Assert.Equal(new List<int> { 1, 2 }, Utilities.DeserializeObject<List<int>>(text));
        }

        [Fact]
        public void RangesExcludeTheirBoundsAndRemapIsLinear()
        {
            // Both bounds are excluded, so 0 and 10 are out of the range 0 to 10.
            Assert.True(Utilities.IsInRange(5, 0, 10));
            Assert.False(Utilities.IsInRange(0, 0, 10));
            Assert.False(Utilities.IsInRange(10, 0, 10));
            Assert.Equal(150f, Utilities.RemapInterval(5, 0, 10, 100, 200));
            // Remapping is not clamped: 15 in 0 to 10 maps to 100 + 15 / 10 × 100 = 250.
            Assert.Equal(250f, Utilities.RemapInterval(15, 0, 10, 100, 200));
        }

        [Fact]
        public void CommaSplitKeepsEmptyFields()
        {
            // Empty fields are kept, and splitting an empty string gives one empty field.
            Assert.Equal(new[] { "a", "", "b" }, Utilities.SplitStringComma("a,,b"));
            Assert.Equal(new[] { "" }, Utilities.SplitStringComma(""));
            Assert.Equal(new List<string> { "Nanny", "Toddler" }, Utilities.SplitStringToList("Nanny,Toddler"));
        }
    }
}
