/*
 * Builds the whole command tree from the Commands XML resource when constructed. Each element's
 * name is the factory key for its view model. Children are built and attached depth first, and
 * only then does the parent's SetInitParameters run with that element's attributes. The root must
 * produce a menu command, which is exposed as Header.
 */
using log4net;
using System;
using System.Linq;
using System.Xml.Linq;

using VnaApplication.Model;
using VnaApplication.ViewModel.Commands;
using VnaApplication.ViewModel.Localization;

namespace VnaApplication.ViewModel.Commands
{
    public class CommandsContainer
    {
        // Constants for the commands dictionary...
        public const string AttributePropertyPath = "PropertyPath";
        /// <summary>
        /// These are attribute names read from every element; a missing attribute passes null for
        /// that parameter.
        /// </summary>
        public const string AttributeScpiCommand = "ScpiCommand";
        public const string AttributeUndo = "Undo";
        public const string AttributeCommandName = "CommandName";
        public const string AttributeEnableExpression = "EnableExpression";

        public MenuCommandViewModel Header { get; private set; }

        public CommandsContainer()
        {
            ReadCommandsFile(Properties.Resources.Commands);
        }
        /// <summary>
        /// Reads the commands definition xml.
        /// </summary>
        public void ReadCommandsFile(string commands)
        {
            // XElement.Parse throws an XmlException on malformed text.
            XElement root = XElement.Parse(commands);
            // The cast throws if the root element's key does not generate a MenuCommandViewModel.
            Header = (MenuCommandViewModel)CommandBaseFromXElement(root);
        }

        /// <summary>
        /// generate commands structure from copmmands.xaml.cs
        /// 
        /// </summary>
        private CommandBase CommandBaseFromXElement(XElement element)
        {
            CommandBase commandbase = ViewModelLocator.GenerateCommandByKey(element.Name.ToString());

            foreach (var subElement in element.Elements())
            {
                // Each child is fully initialised inside the recursion, so its CommandName is set
                // before AddChild uses it as a dictionary key. Two siblings with the same
                // CommandName make Dictionary.Add throw.
                commandbase.AddChild(CommandBaseFromXElement(subElement));
            }
            commandbase.SetInitParameters(element, element.Name.ToString(),
                element.Attribute(AttributePropertyPath)?.Value?.ToString(),
                element.Attribute(AttributeScpiCommand)?.Value?.ToString(),
                element.Attribute(AttributeUndo)?.Value?.ToString(),
                element.Attribute(AttributeCommandName)?.Value?.ToString(),
                element.Attribute(AttributeEnableExpression)?.Value?.ToString());

            return commandbase;
        }
    }
}
