/*
 * Contract that lets an element drive a UI control through its visibility, enabled, checked, text
 * and tooltip state, and react to its Execute event.
 */
using System;

namespace GalleTor.WinClock
{
    /// <remarks>抽象命令接口，它定义了命令需要具有的通用属性以及基本的动作执行。</remarks>
    public interface ICommand : IDisposable
    {
        object Source { get; }
        bool IsVisible { get; set; }
        bool IsEnabled { get; set; }
        bool IsChecked { get; set; }
        string Text { get; set; }
        string Tooltip { get; set; }
		event EventHandler Execute;
    }
}
