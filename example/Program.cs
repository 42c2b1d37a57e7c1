using System;
using Plugins.CharacterNameGenerator;

// Usage: dotnet run --project example -- <Male|Female> <ISO code>
var gender = Enum.Parse<GenderType>(args[0]);
// First name and surname are drawn separately for one gender and code.
Console.WriteLine($"{NamesDatabase.GetRandomFirstName(gender, args[1])} {NamesDatabase.GetRandomSurname(gender, args[1])}");
Console.WriteLine(NamesDatabase.GetRandomDogName());
