using System;
using System.Linq;
using Ace;
using Ace.Hashing;

var original = new object[] { "apple", "pear", "plum" };
var updated = new object[] { "pear", "plum", "cherry" };
var diff = ArrayUtils.CompareUnordered(original, updated);
Console.WriteLine("Added: " + string.Join(", ", diff.Added.Cast<object>()));
Console.WriteLine("Removed: " + string.Join(", ", diff.Removed.Cast<object>()));
Console.WriteLine("Existing: " + string.Join(", ", diff.Existing.Cast<object>()));

Console.WriteLine("Hash of \"Some\" with seed 42: " + HashingUtils.HashWithSeed("Some", 42));
