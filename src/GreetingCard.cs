using System;

namespace Shared.Sydero
{
    public class GreetingCard
    {
        public String Id { get; set; }
        public int Image { get; set; }
        public String Url { get; set; }
        public String Title { get; set; }
        public String SubTitle { get; set; }
    }
}
