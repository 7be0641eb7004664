using System;
using System.Configuration;
using System.Diagnostics;
using System.Threading;
using App.Configuration;
using Xunit;

// The start (job 13) without its message loop, and the two settings stores (job 10).
public class StartAndSettingsTests
{
	[Fact]
	public void StartQueuesOneSetPerEntryAndTheQueueLoadsEach()
	{
		ItemSet[] sets = Program.Start();

		Assert.Equal(CommandTable.Entries.Length, sets.Length);
		Stopwatch clock = Stopwatch.StartNew();
		while (Array.Exists(sets, set => set.GetStatus() == ItemKind.None) && clock.Elapsed < TimeSpan.FromSeconds(60))
			Thread.Sleep(100);
		for (int index = 0; index < sets.Length; index++)
		{
			Assert.Same(CommandTable.Entries[index], sets[index].GetRepository());
			Assert.NotEqual(ItemKind.None, sets[index].GetStatus());
		}
	}

	[Fact]
	public void EachStoreKeepsAValueForTheNextProvider()
	{
		foreach (Type type in new[] { typeof(FileSettingsProvider), typeof(RegistrySettingsProvider) })
		{
			SettingsProperty property = new SettingsProperty("name" + Guid.NewGuid().ToString("N"), typeof(string), null, false, null,
				SettingsSerializeAs.String, new SettingsAttributeDictionary(), false, false);
			property.Attributes.Add(typeof(UserScopedSettingAttribute), new UserScopedSettingAttribute());
			SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();
			values.Add(new SettingsPropertyValue(property) { PropertyValue = "Display name" });
			((SettingsProvider)Activator.CreateInstance(type)).SetPropertyValues(new SettingsContext(), values);

			SettingsProvider restarted = (SettingsProvider)Activator.CreateInstance(type);
			SettingsPropertyCollection properties = new SettingsPropertyCollection();
			properties.Add(property);
			Assert.Equal("Display name", restarted.GetPropertyValues(new SettingsContext(), properties)[property.Name].PropertyValue);
		}
		System.IO.File.Delete(FileSettingsProvider.FilePath);
	}
}
