/*
 * Checks that a ContractToggle eases its object's RectTransform between a small rect (200 by 150
 * at -20, 20) and a large one (800 by 600 at the origin), driven by the R key or by SetLarge.
 */
using UnityEngine;
using Xunit;
using static TestScene;

public class ContractToggleTests
{
    private readonly RectTransform image;
    private readonly ContractToggle toggle;

    public ContractToggleTests()
    {
        PlayerLoop.NewScene();
        GameObject contract = new GameObject("Contract");
        image = contract.AddComponent<RectTransform>();
        toggle = contract.AddComponent<ContractToggle>();
        // One frame lays out the starting small rect, which the first test reads before any key
        // press.
        Run(1f / 60f);
    }

    private void AssertNear(float width, float height, float x, float y)
    {
        Assert.InRange(image.sizeDelta.x, width - 1f, width + 0.5f);
        Assert.InRange(image.sizeDelta.y, height - 0.5f, height + 0.5f);
        Assert.InRange(image.anchoredPosition.x, x - 0.1f, x + 0.1f);
        Assert.InRange(image.anchoredPosition.y, y - 0.1f, y + 0.1f);
    }

    [Fact]
    public void REasesTheImageToTheLargeRectAndBack()
    {
        Assert.Equal(200f, image.sizeDelta.x);
        Assert.Equal(-20f, image.anchoredPosition.x);

        Press(KeyCode.R);
        Run(2f);
        AssertNear(800f, 600f, 0f, 0f);
        // The width is still just under 800 after two seconds because the ease does not snap onto
        // the target, which is why AssertNear allows extra slack below on width.
        Assert.True(image.sizeDelta.x < 800f);

        Press(KeyCode.R);
        Run(2f);
        AssertNear(200f, 150f, -20f, 20f);
    }

    [Fact]
    public void SetLargeSetsTheTargetAndKeepsTheCurrentOne()
    {
        toggle.SetLarge(true);
        Run(1f);
        toggle.SetLarge(true);
        Run(1f);
        AssertNear(800f, 600f, 0f, 0f);

        toggle.SetLarge(false);
        Run(2f);
        AssertNear(200f, 150f, -20f, 20f);
    }
}
