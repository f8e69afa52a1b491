// The vendor menu's skin and tutorial buttons (Dynamic_btn_Skin, Dynamic_btn_Tutorial), on the
// scene of Talk.Build.
using UnityEngine;
using Xunit;

public class MenuButtonTests
{
    [Fact]
    public void SkinButtonDressesThePlayerAndTheTutorialButtonExplainsItselfWhileTheCursorIsOnIt()
    {
        GameObject stand = null; Dynamic_btns tutorial = null;
        var t = Talk.Build(t =>
        {
            t.tut.Set("text_invest", Talk.Text("Press Attack."));
            var menu = World.Obj("Wardrobe").Add<DynamicMenu>();
            // CAN_EXIT lets Evade leave the menu at the end of the test.
            menu.SELECT_SPEED_TOTAL = 10; menu.CAN_EXIT = true;
            var skin = Talk.Button(menu, "Detective");
            stand = World.Obj("CoatStand");
            // The skin button is set to DETECTIVE and given the coat stand as obj_00. The coat
            // stand is expected to be hidden once the skin is chosen.
            skin.gameObject.Add<Dynamic_btn_Skin>().Set("btn", skin).Set("globalAudio", t.s.audio).Set("player", t.s.player)
                .Set("obj_00", stand).Set("TYPE", "DETECTIVE");
            tutorial = Talk.Button(menu, "HowTo");
            tutorial.gameObject.Anim("dynamic_btn_static", "dynamic_btn_highlighted:over", "dynamic_btn_static_confirm:confirm");
            tutorial.gameObject.Add<Dynamic_btn_Tutorial>().Set("btn", tutorial).Set("globalAudio", t.s.audio)
                .Set("text_dynamic_tree", Talk.Text("Press Attack.")).Set("DYNAMIC_DIALOGUE_STRINGS", "attacking_tutorial");
        });
        // Two frames let the menu start before AttackOne confirms the first button, the skin.
        Host.Frames(2);
        Talk.Press("AttackOne");
        Host.Frames(2);
        // Choosing the skin should apply DetectiveSkin, set GLOBAL_SKIN to 3 and play ac_trust_up.
        // The tutorial panel should stay closed because the cursor is not on that button.
        Assert.Equal("DetectiveSkin", t.s.player.pSkeleton.skeleton.Skin);
        Assert.Equal(3, GlobalVars.GLOBAL_SKIN);
        Assert.Equal("ac_trust_up", t.s.audio.sn_channel_01.clip.name);
        Assert.False(stand.activeSelf);
        Assert.False(t.tutPanel.activeSelf);

        // Holding Vertical at -1 for one frame and then releasing it moves the cursor one step
        // down, onto the tutorial button, which opens its panel.
        Input.SetAxis("Vertical", -1f); Host.Frame(); Input.SetAxis("Vertical", 0f);
        Host.Frames(2);
        Assert.True(t.tutPanel.activeSelf);
        Assert.Equal("Attacking", t.tutTitle.text);
        // Evade leaves the menu and gives control back to the player.
        Talk.Press("Evade");
        Host.Frame();
        Assert.True(GlobalVars.PLAYER_CONTROLLER);
        Assert.False(GlobalVars.SHOP_CONTROLLER);
        Assert.Empty(Host.Errors);
    }
}
