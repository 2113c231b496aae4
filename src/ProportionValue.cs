/*
 * Picks one value at random, weighted by proportions that should sum to 1, using one shared
 * generator.
 */
using System;
using System.Collections.Generic;


public class ProportionValue<T> {
    public double Proportion { get; set; }
    public T Value { get; set; }
}

public static class ProportionValue {
    private static Random random = new Random();

    public static ProportionValue<T> Create<T>(double proportion, T value) {
        return new ProportionValue<T> { Proportion = proportion, Value = value };
    }

    public static T ChooseByRandom<T>(this IEnumerable<ProportionValue<T>> collection) {
        // With proportions 0.2, 0.5, 0.3 and a draw of 0.6: 0.6 is not below 0.2, which leaves
        // 0.4, and 0.4 is below 0.5, so the second value is picked.
        var rnd = random.NextDouble();
        foreach (var item in collection) {
            if (rnd < item.Proportion) return item.Value;
            rnd -= item.Proportion;
        }
        // Reached when the draw is at least the sum of all proportions, and always for an empty
        // collection.
        throw new InvalidOperationException("The proportions in the collection do not add up to 1.");
    }
}
