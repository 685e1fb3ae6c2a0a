namespace DragonWarrior2
{
    public enum HeroSelected
    {
        Kirin,
        Songoku,
        Vegeta,
        Bulma,
        Krillin
    }
}
