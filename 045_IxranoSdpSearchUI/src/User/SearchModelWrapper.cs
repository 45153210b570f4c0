using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.Search.UI;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.Search.User
{
    /// <summary>
    /// Model of the search dialog. Searches a catalog of types, groups and instances read from Search.xml
    /// beside the program: &lt;Search&gt;&lt;Type name=".."&gt;&lt;Group name=".."&gt;&lt;Instance name=".." description=".."&gt;result line&lt;/Instance&gt;...
    /// The main menu item MainMenuViewSearchDialog opens the dialog once RegisterMenuEvents has run.
    /// </summary>
    public class SearchModelWrapper : ModelWrapper
    {
        private readonly XElement _catalog;
        private readonly ObservableCollection<string> _types = new ObservableCollection<string>();
        private readonly ObservableCollection<string> _groups = new ObservableCollection<string>();
        private readonly ObservableCollection<string> _instances = new ObservableCollection<string>();
        private XElement _type;
        private string _group = "*";

        private static SearchModelWrapper _instance;

        public static SearchModelWrapper Instance()
        {
            if (_instance == null)
                _instance = new SearchModelWrapper(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Search.xml"));

            return _instance;
        }

        public SearchModelWrapper(string catalogFile)
        {
            _catalog = File.Exists(catalogFile) ? XElement.Load(catalogFile) : new XElement("Search");
            foreach (XElement type in _catalog.Elements("Type"))
            {
                _types.Add((string)type.Attribute("name"));
            }
        }

        public void RegisterMenuEvents()
        {
            MenuEvents.MenuItems["MainMenuViewSearchDialog"].Clicked += new EventHandler<EventArgs>(this.SearchDialogClicked);
        }

        public void UnregisterMenuEvents()
        {
            MenuEvents.MenuItems["MainMenuViewSearchDialog"].Clicked -= new EventHandler<EventArgs>(this.SearchDialogClicked);
        }

        private void SearchDialogClicked(object sender, EventArgs e)
        {
            SearchDialog dialog = new SearchDialog();
            dialog.Initialize(this);
            dialog.Show();
        }

        public ObservableCollection<string> GetComboBoxTypeItemStrings()
        {
            return _types;
        }

        public ObservableCollection<string> GetComboBoxGroupItemStrings()
        {
            return _groups;
        }

        public ObservableCollection<string> GetComboBoxInstanceItemStrings()
        {
            return _instances;
        }

        /// <summary>
        /// Fills the groups of the chosen type, the first entry "*" standing for all of them.
        /// </summary>
        public void TypeActivated(string type)
        {
            _type = _catalog.Elements("Type").FirstOrDefault(t => (string)t.Attribute("name") == type);
            Refill(_groups, _type == null ? new string[0] : _type.Elements("Group").Select(g => (string)g.Attribute("name")));
            GroupActivated("*");
        }

        /// <summary>
        /// Fills the instances of the chosen group ("*": of all groups of the type), the first entry "*" standing for all.
        /// </summary>
        public void GroupActivated(string group)
        {
            _group = group;
            Refill(_instances, InstancesOf(group).Select(i => (string)i.Attribute("name")).Distinct());
        }

        /// <summary>
        /// Returns one HTML line per matching instance of the type within the group last activated: a link to its description, then its result text.
        /// </summary>
        public List<string> FindButtonClicked(string type, string instance)
        {
            return _catalog.Elements("Type").Where(t => (string)t.Attribute("name") == type)
                .Elements("Group").Where(g => _group == "*" || (string)g.Attribute("name") == _group).Elements("Instance")
                .Where(i => instance == "*" || (string)i.Attribute("name") == instance)
                .Select(i => string.Format("<a href=\"{0}\">{0}</a> {1}", (string)i.Attribute("name"), i.Value.Trim()))
                .ToList();
        }

        /// <summary>
        /// Shows the description of the linked instance in the dialog.
        /// </summary>
        public void LinkClicked(string uri)
        {
            XElement item = _catalog.Descendants("Instance").FirstOrDefault(i => (string)i.Attribute("name") == uri);
            if (item != null)
            {
                EventManager.Invoke("SearchDialog.AddDescription", this, new GenericEventArgs<string>((string)item.Attribute("description") ?? string.Empty));
            }
        }

        private IEnumerable<XElement> InstancesOf(string group)
        {
            if (_type == null)
            {
                return new XElement[0];
            }
            return _type.Elements("Group").Where(g => group == "*" || (string)g.Attribute("name") == group).Elements("Instance");
        }

        private static void Refill(ObservableCollection<string> list, IEnumerable<string> items)
        {
            list.Clear();
            list.Add("*");
            foreach (string item in items)
            {
                list.Add(item);
            }
        }
    }
}
