/*
 * Loads the game tables from an XML TextAsset at Awake into the static Res dictionaries: items,
 * cat states, level properties, tasks, toys, sign-in rewards and rewards. Each section is read
 * with LINQ to XML, and every attribute goes through int.Parse. A missing element or attribute, or
 * a value that is not a number, therefore throws and stops loading partway through.
 */
using UnityEngine;
using System.Xml.Linq;
using System.Linq;

public class TextController: MonoBehaviour
{
	public TextAsset ConfigAsset;

    /// <summary>
    /// Running in Awake fills the tables before any Start in the loaded scene, where other scripts
    /// can read Res.
    /// </summary>
    private void Awake()
    {
    	ReadItem ();
    }




    //物品
    private void ReadItem()
    {
		XElement doc = XElement.Parse(ConfigAsset.ToString());

        // Select is lazy: the ItemInfo objects are built only while the foreach below enumerates
        // them.
        var items = doc.Element("items")
            .Elements("item")
            .Select(element => new ItemInfo
            {
                Id = int.Parse(element.Attribute("id").Value),
                Name = element.Attribute("name").Value,

            });
        foreach (var item in items)
        {
            // Dictionary.Add throws on a repeated key, so item ids, state types, levels, task
            // types and toy ids must each be unique in the file.
            Res.ItemInfos.Add(item.Id, item);
        }


        var states = doc.Element("states")
            .Elements("state")
            .Select(element => new StateInfo{
            	Type=int.Parse(element.Attribute("type").Value),
            	Play=int.Parse(element.Attribute("play").Value),
            	Eat=int.Parse(element.Attribute("eat").Value),
            	Bathe=int.Parse(element.Attribute("bathe").Value),
            	Shit=int.Parse(element.Attribute("shit").Value),
            	Sleep=int.Parse(element.Attribute("sleep").Value),
            });

        foreach (var state in states)
        {
            Res.StateInfos.Add(state.Type, state);
        }


        var properties = doc.Element("propertys")
            .Elements("property")
            .Select(element => new PropertyInfo{
            	Level=int.Parse(element.Attribute("level").Value),
            	Exp=int.Parse(element.Attribute("exp").Value)
            });//涉及到linq

        foreach (var property in properties)
        {
            Res.PropertyInfos.Add(property.Level, property);
        }


        var tasks = doc.Element("tasks")
            .Elements("task")
            .Select(element => new TaskInfo{
            	Type=int.Parse(element.Attribute("type").Value),
            	Count=int.Parse(element.Attribute("count").Value),
            	Reward=int.Parse(element.Attribute("reward").Value)
            });

        foreach (var task in tasks)
        {
            // Keyed by type, so there is at most one task per type, and TaskItem builds its
            // CryptoPrefs keys from the same type.
            Res.TaskInfos.Add(task.Type, task);
        }


        var toys = doc.Element("toys")
            .Elements("toy")
            .Select(element => new ToyInfo{
            	Id=int.Parse(element.Attribute("id").Value),
            	ItemId=int.Parse(element.Attribute("itemid").Value)
            });

        foreach (var toy in toys)
        {
            Res.ToyInfos.Add(toy.Id, toy);
        }


        //签到和魔法卡片奖励按行号存取
        var signs = doc.Element("signrewards")
            .Elements("signreward")
            .Select(element => new SignRewardInfo{
            	ItemId=int.Parse(element.Attribute("itemid").Value),
            	Number=int.Parse(element.Attribute("number").Value)
            });

        foreach (var sign in signs)
        {
            // The key is the Count before each Add, so the first row gets 0, the next 1, and so
            // on; SignReward looks rows up by that index.
            Res.SignRewardInfos.Add(Res.SignRewardInfos.Count, sign);
        }


        var rewards = doc.Element("rewards")
            .Elements("reward")
            .Select(element => new RewardInfo{
            	Itemid=int.Parse(element.Attribute("itemid").Value),
            	Count=int.Parse(element.Attribute("count").Value)
            });

        foreach (var reward in rewards)
        {
            // Rewards are keyed the same way, by their zero-based position in the file.
            Res.RewardInfos.Add(Res.RewardInfos.Count, reward);
        }
    }

	public void ShowTestConfig(){
		var itemresult = Res.ItemInfos;
		var propertyresult = Res.PropertyInfos;
		var stateresult = Res.StateInfos;
	}
}
