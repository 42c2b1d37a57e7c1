/*
 * Each test calls one of NamesDatabase's static pickers fifty times and checks that every distinct
 * result belongs to a fixed list of names. Together they cover first names by gender and country
 * code, surnames matched by code in either letter case, dog names, and the fallback for an unknown
 * or empty code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugins.CharacterNameGenerator;
using Xunit;

namespace CharacterNameGenerator.Tests
{
    public class NamesDatabaseTests
    {
        // Picks a name many times and checks every pick comes from the expected list.
        private static HashSet<string> Picks(Func<string> pick, params string[] expected)
        {
            var picks = Enumerable.Range(0, 50).Select(_ => pick()).ToHashSet();
            // The expected list is the superset, so a pick outside it fails, while listed names
            // that are never picked still pass.
            Assert.Subset(expected.ToHashSet(), picks);
            return picks;
        }

        [Fact]
        public void FirstName_ComesFromTheCountryFileByGender()
        {
            var male = Picks(() => NamesDatabase.GetRandomFirstName(GenderType.Male, "US"),
                "James", "Oliver", "Henry", "George");
            Picks(() => NamesDatabase.GetRandomFirstName(GenderType.Female, "US"),
                "Emma", "Olivia", "Charlotte", "Amelia");
            // The subset check alone would accept a picker that always returns the same entry.
            Assert.True(male.Count > 1);
        }

        [Theory]
        [InlineData("GB")]
        [InlineData("gb")]
        public void Surname_ComesFromTheSurnameListsByGender_CodeMatchedWithoutCase(string iso)
        {
            Picks(() => NamesDatabase.GetRandomSurname(GenderType.Male, iso), "Smith", "Jones", "Taylor", "Brown");
            Picks(() => NamesDatabase.GetRandomSurname(GenderType.Female, iso), "Wilson", "Evans", "Thomas", "Roberts");
        }

        [Fact]
        public void DogName_ComesFromTheDogsFile()
        {
            Picks(NamesDatabase.GetRandomDogName, "Rex", "Buddy", "Max", "Bella");
        }

        [Theory]
        [InlineData("XX")]
        [InlineData("")]
        public void UnknownOrEmptyCode_FallsBackToDefault(string iso)
        {
            // An empty code must give the same fallback names as an unknown one rather than throw.
            Picks(() => NamesDatabase.GetRandomFirstName(GenderType.Female, iso), "Anna", "Maria", "Sara");
            Picks(() => NamesDatabase.GetRandomSurname(GenderType.Male, iso), "Novak", "Petrov", "Horvat");
        }
    }
}
