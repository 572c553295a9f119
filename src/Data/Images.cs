/*
 * Holds the absolute image URLs that Index assigns to Cell.Image. The grid's cell factory writes
 * each URL as the src of an img element, so the browser loads each picture directly from its
 * external host. Changing a constant changes the picture shown for that product row.
 */
namespace Blazor_Server.Data
{
    public class Images
    {
        public const string Soda = "https://slikworld.dk/wp-content/uploads/2021/06/Dr.-pepper-cream-soda.jpg";
        public const string Milk = "https://upload.wikimedia.org/wikipedia/commons/a/a5/Glass_of_Milk_%2833657535532%29.jpg";
        public const string Corn = "https://www.simplyrecipes.com/thmb/SeFw2HWwLCOznSTMTsdCWuydQTo=/1777x1333/smart/filters:no_upscale()/__opt__aboutcom__coeus__resources__content_migration__simply_recipes__uploads__2019__07__Grilled-Corn-on-the-Cob-LEAD-3-2473cd41fbce489fa6d08b74a4334562.jpg";
        public const string Wheat = "https://georportfarms.com/con_mi/uploads/2019/07/wheat-seeds-500x500.jpg";
        public const string Beer = "https://produits.bienmanger.com/34491-0w600h600_Corona_Extra_Mexican_Blonde_Beer.jpg";
        public const string Bread = "https://www.thespruceeats.com/thmb/SlKg4bYyXu4u_37vl8zW0XyEFRI=/1500x1000/filters:fill(auto,1)/easy-honey-white-bread-recipe-428160-hero-01-22ed0bda55f643318b4c658a2c020647.jpg";
    }
}
