using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class ZzExtrasDebug
{
    readonly ITestOutputHelper o; public ZzExtrasDebug(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void Skill()
    {
        TestGame.Reset(); MainExtras.RegisterPanels(); Host.Panel<DongyuanEarnPanel>("DongyuanEarnPanel"); Program.Start(); EngineHost.Run(3);
        Program.Command("scene " + MainExtras.Debug);
        EngineHost.Click(Host.Find("GlobalSkillUI/skillButton"));
        for (int i = 0; i < 6; i++) { EngineHost.Run(4f); o.WriteLine(Host.Find("GlobalSkillUI/timeBar")?.GetComponent<UnityEngine.UI.Image>().fillAmount + " " + (Host.Find("GlobalSkillUI/skillButton") != null) + " " + (Host.Find("UIRoot/DongyuanEarnPanel") != null)+ " " + (Host.Find("JiayouWorker/Effect") != null)); }
        foreach (var t in Host.VisibleTexts()) o.WriteLine(t);
    }
}
