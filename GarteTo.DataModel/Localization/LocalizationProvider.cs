/*
 * Keeps, for each target object, a collection of binds that pair a property name of the target
 * with a section and key of the localized texts. Localize walks every registered target and sets
 * each bound property by reflection to what Language.CurrentLanguage.GetString returns for the
 * bind, passing the bind's DefaultValue along. Targets must be registered with SetLocalization
 * before Localize is called.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace GarteTo.DataModel.Localization
{
	/// <summary>
	/// Ties properties of controls and components to localized texts; Localize() sets them from the
	/// current language.
	/// </summary>
	public class LocalizationProvider : Component
	{
		private readonly Dictionary<object, LocalizationBindCollection> bindings = new Dictionary<object, LocalizationBindCollection>();

		public LocalizationProvider(IContainer container)
		{
			container.Add(this);
		}

		public void SetLocalization(object target, LocalizationBindCollection binds)
		{
			// A later call for the same target replaces its earlier binds instead of adding to
			// them.
			bindings[target] = binds;
		}

		public void Localize()
		{
			foreach (KeyValuePair<object, LocalizationBindCollection> binding in bindings)
			{
				foreach (LocalizationBind bind in binding.Value)
				{
					// A Property name that the target's type does not have makes GetProperty
					// return null, and this call then throws.
					binding.Key.GetType().GetProperty(bind.Property).SetValue(binding.Key,
						Language.CurrentLanguage.GetString(bind.Section, bind.Key, bind.DefaultValue), null);
				}
			}
		}
	}

	public class LocalizationBind
	{
		public LocalizationBind(string section, string key, string property, string defaultValue)
		{
			Section = section;
			Key = key;
			Property = property;
			DefaultValue = defaultValue;
		}

		public string Section { get; private set; }
		public string Key { get; private set; }
		public string Property { get; private set; }
		public string DefaultValue { get; private set; }
	}

	public class LocalizationBindCollection : ReadOnlyCollection<LocalizationBind>
	{
		public LocalizationBindCollection(LocalizationProvider provider, LocalizationBind[] binds) : base(binds)
		{
		}
	}
}
