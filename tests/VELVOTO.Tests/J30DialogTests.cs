using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Line = DialogContainerSO.DialogLine;

namespace VELVOTO.Tests
{
    public class J30DialogTests
    {
        [Fact]
        public void DialogShowsItsLinesInTurnThenEndsAndUnknownKeyIsLogged()
        {
            TestHost.Fresh();
            // The shipped "Dialogs" asset holds no dialog yet: one is added as its data would hold it.
            var dialogs = DialogContainerSO.GetInstance();
            dialogs.GetRawDialogList().RemoveAll(d => d.DialogKey == "J30_Intro");
            dialogs.GetRawDialogList().Add(new DialogContainerSO.DialogInfo
            {
                DialogKey = "J30_Intro",
                Replics = new List<Line> { new Line { Text = "DLG_HELLO" }, new Line { Text = "Off we go." } }
            });

            DialogManager manager = null;
            Transform parent = null;
            var prefab = Engine.Prefab("DialogBox", go =>
            {
                go.AddComponent<Canvas>();
                // Its outro plays once the box is no longer enabled, and removes it.
                go.AddComponent<Animator>().runtimeAnimatorController = new Engine.AnimatorController("DialogBox").AddState("Shown").AddState("Outro")
                    .AddTransition("Shown", "Outro", when: a => !a.GetBool("isEnabled")).AddEvent("Outro", 0.5f, "AnimatorOutroPlayed");
                var box = go.AddComponent<DialogBoxController>();
                box.Set("_avatarImage", new GameObject("Avatar").AddComponent<Image>());
                box.Set("_dialogText", new GameObject("Text").AddComponent<Text>());
                box.Get<Image>("_avatarImage").transform.SetParent(go.transform);
                box.Get<Text>("_dialogText").transform.SetParent(go.transform);
            });
            Engine.Build(() =>
            {
                var table = ScriptableObject.CreateInstance<StringTable>();
                table.keys = new[] { "DLG_HELLO" };
                table.pages = new[] { new StringsPage("English", 1) { strings = new[] { "Hello, hero!" } } };
                new GameObject("Localization").AddComponent<Localization>().Table = table;
                manager = new GameObject("Dialogs").AddComponent<DialogManager>().Set("_dialogPrefab", prefab);
                parent = new GameObject("HUD").transform;
            });
            Engine.Step();

            var controller = manager.PlayDialog("J30_Intro", parent);
            var text = controller.Get<Text>("_dialogText");
            var animator = controller.GetComponent<Animator>();
            animator.SetBool("isEnabled", true); // the box's animator starts shown
            var lines = new List<int>();
            int ended = 0;
            controller.OnLineEnded = lines.Add;
            controller.OnDialogEnded = () => ended++;

            // The first line is localized and shows the player's avatar; the second has no key and
            // shows its own text.
            Assert.Same(parent, controller.transform.parent);
            Assert.Equal("Hello, hero!", text.text);
            Assert.Same(dialogs.GetRawHeroAvatars()[0], controller.Get<Image>("_avatarImage").sprite);
            controller.OnButtonNext();
            Assert.Equal("Off we go.", text.text);
            Assert.Equal(new[] { 0 }, lines);
            Assert.Equal(0, ended);
            controller.OnButtonNext();
            Assert.Equal(new[] { 0, 1 }, lines);
            Assert.Equal(1, ended);
            Assert.False(animator.GetBool("isEnabled"));
            // A press during the outro ends nothing again.
            controller.OnButtonNext();
            Assert.Equal(new[] { 0, 1 }, lines);
            Assert.Equal(1, ended);

            // An unknown key is logged and ends its box at once, which plays its outro and goes.
            var log = new StringWriter();
            var console = Console.Out;
            Console.SetOut(log);
            DialogBoxController missing;
            try { missing = manager.PlayDialog("J30_Missing", parent); }
            finally { Console.SetOut(console); }
            Assert.Contains("Error: Requested an dialog for unexistent key <J30_Missing> !!", log.ToString());
            Assert.True(Engine.RunUntil(() => missing == null && controller == null, 1f));
        }
    }
}
