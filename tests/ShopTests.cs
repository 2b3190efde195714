/*
 * Drives a shop scene through text commands and checks that buying and selecting update the saved
 * coins, owned ids and selected index. Owned picks the save's owned list and selected index for
 * the shop under test.
 */
using UnityEngine.SceneManagement;
using Xunit;
using static Game;

public class ShopTests
{
    /// <summary>
    /// Any name other than RoleShop or WeaponShop falls through to the character lists, so SkinShop
    /// is checked against them.
    /// </summary>
    static (int[] owned, int selected) Owned(string shop, Save save) => shop switch
    {
        "RoleShop" => (save.OwnedTaskIds, save.SelectedIndex),
        "WeaponShop" => (save.OwnedWeaponIds, save.SelectedWeaponIndex),
        _ => (save.OwnedCharacterIds, save.SelectedCharacterIndex),
    };

    [Theory]
    [InlineData("RoleShop", 1000, 9)]
    [InlineData("WeaponShop", 2000, 19)]
    [InlineData("SkinShop", 2000, 7)]
    public void ShopBrowsesBuysAndSelects(string shop, int price, int count)
    {
        // Coins start 500 above the price, so one purchase must leave exactly 500.
        var game = new Game(Nobody, new Save { name = "Bob", jinbi = price + 500 });
        game.Run("click " + shop, "click Left");
        for (int i = 0; i < count; i++) game.Run("click Right");
        // The test expects the bought item at index count - 2; for RoleShop with 9 steps right
        // that is 7.
        game.Run("click Left", "click Buy");
        var (owned, selected) = Owned(shop, game.Saved);
        Assert.Equal(500, game.Saved.jinbi);
        Assert.Contains(count - 2, owned);
        Assert.Equal(count - 2, selected);
        Assert.Contains("Buy is hidden", game.Run("click Buy"));

        // With 500 left, buying the neighbouring item yields no output, and the next lines confirm
        // coins and ownership stay unchanged.
        Assert.Empty(game.Run("click Left", "click Buy"));
        Assert.Equal(500, Gm.jinbi);
        Assert.DoesNotContain(count - 3, Owned(shop, game.Saved).owned);

        // Stepping left count times and selecting is expected to choose index 0, which shows as
        // owned.
        for (int i = 0; i < count; i++) game.Run("click Left");
        game.Run("click Select");
        Assert.Contains("Buy is hidden", game.Run("click Buy"));
        Assert.Equal(0, Owned(shop, game.Saved).selected);
        Assert.Equal(SceneManager.GetActiveScene().name, shop switch { "RoleShop" => "rwsd", "WeaponShop" => "wqsd", _ => "szsd" });
    }
}
