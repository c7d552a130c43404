/*
 * Each test loads an empty scene and adds the stat component to a fresh object with the chosen
 * hunger and energy and a one-second decay interval. It then runs one frame and checks XP
 * levelling, clamping to 0 and 10, the sad flag and timed decay.
 */
using UnityEngine;
using Xunit;

// The stand-in for the engine keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ChobuStatManagerTests
{
    static ChobuStatManager Pet(int hunger, int energy)
    {
        Engine.AddScene("Stats", () => { });
        Engine.LoadScene("Stats");
        ChobuStatManager pet = new GameObject("Chobu").AddComponent<ChobuStatManager>();
        pet.playerHunger = hunger;
        pet.playerEnergy = energy;
        pet.decayInterval = 1f;
        Engine.Frame();
        return pet;
    }

    [Fact]
    public void XpRaisesOneLevelForEachThresholdItPassesAndKeepsTheRest()
    {
        ChobuStatManager pet = Pet(5, 5);
        pet.ChangePlayerXP(90f);
        Assert.Equal((1, 90f), (pet.playerLevel, pet.playerXP));
        pet.ChangePlayerXP(15f);
        // The numbers fit a threshold of 100 per level: 90 + 15 = 105 gives level 2 with 5 over,
        // and 5 + 250 = 255 passes two more thresholds, giving level 4 with 55.
        Assert.Equal((2, 5f), (pet.playerLevel, pet.playerXP));
        pet.ChangePlayerXP(250f);
        Assert.Equal((4, 55f), (pet.playerLevel, pet.playerXP));
    }

    [Fact]
    public void HungerAndEnergyStayWithinZeroAndTheirMaximum()
    {
        ChobuStatManager pet = Pet(5, 5);
        pet.ChangePlayerHunger(20);
        pet.ChangePlayerEnergy(-20);
        Assert.Equal((10, 0), (pet.playerHunger, pet.playerEnergy));
        pet.ChangePlayerHunger(-30);
        pet.ChangePlayerEnergy(30);
        Assert.Equal((0, 10), (pet.playerHunger, pet.playerEnergy));
    }

    [Fact]
    public void PetIsSadWhileHungerOrEnergyIsBelowThree()
    {
        Assert.True(Pet(2, 5).isSad);
        ChobuStatManager pet = Pet(5, 5);
        Assert.False(pet.isSad);
        pet.ChangePlayerEnergy(-3);
        Assert.True(pet.isSad);
        pet.ChangePlayerEnergy(1);
        Assert.False(pet.isSad);
    }

    [Fact]
    public void HungerAndEnergyFallByOneOnlyOnceTheIntervalHasPassed()
    {
        ChobuStatManager pet = Pet(5, 5);
        // Run(0.9) is 54 frames and Run(0.2) is 12 more, so 66 frames or 1.1 s in all, and only
        // the second call crosses the one-second interval.
        Engine.Run(0.9f);
        Assert.Equal((5, 5), (pet.playerHunger, pet.playerEnergy));
        Engine.Run(0.2f);
        Assert.Equal((4, 4), (pet.playerHunger, pet.playerEnergy));
    }
}
