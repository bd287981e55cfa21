/*
 * Builds the display layout menu: after the base setup, one child button is created for each
 * DISPLAY_LAYOUT name except USER_DEFINED. Each child gets its own set command, an undo command
 * that writes back the property's value, a title and an icon path, all derived from the layout
 * name.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Xml.Linq;
using VnaApplication.Model;
using VnaApplication.ViewModel.ConnectionManager;
using VnaApplication.ViewModel.Localization;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.Services.View.Interfaces;
using VnaApplication.ViewModel.Messages;
using log4net;
using VnaApplication.ViewModel.Common;

namespace VnaApplication.ViewModel.Commands
{
    public class LayoutPropertyViewModel : PropertyCommandViewModel
    {
        const string IMAGES_PREFIX = "/Resources/Graphics/LayoutButtons";
       
        public override void SetInitParameters(XElement element, string typeKey, string propertyPath, string scpiCmdTemplate, string undoTemplate, string commandname)
        {
            base.SetInitParameters(element, typeKey, propertyPath, scpiCmdTemplate, undoTemplate, commandname);
            int i = 0;
            var multiScreenLayoutNames = Enum.GetNames(typeof(DISPLAY_LAYOUT));
            foreach (var layoutName in multiScreenLayoutNames)
            {
                // USER_DEFINED is left out, so it never gets a child button.
                if (layoutName == DISPLAY_LAYOUT.USER_DEFINED.ToString()) continue;
                // The factory key must yield a LayoutPropertyItemViewModel; otherwise the as-cast
                // gives null and the next call throws.
                var cmd = ViewModelLocator.GenerateCommandByKey("LayoutPropertyItem") as LayoutPropertyItemViewModel;

                // For a template "CMD" and a layout named "A", the set command is "CMD A" and the
                // undo template is "CMD " followed by the property path between percent signs.
                cmd.SetInitParameters(element, "LayoutPropertyItem", propertyPath,
                    string.Format("{0} {1}", scpiCmdTemplate, layoutName),
                    string.Format("{0} %{1}%", scpiCmdTemplate, propertyPath),
                    layoutName);

                this.AddChild(cmd);
                // The lambda captures the loop variable; since C# 5 each foreach iteration has its
                // own copy, so every title keeps its own layout name.
                cmd.Title = new TranslatedItem(()=> layoutName);
                cmd.ImagePath = string.Format("{0}/{1}.png", IMAGES_PREFIX, layoutName);

                i++;
            }
        }
    }
}
