/// <summary>
/// A form whose constructor, after the base one, swaps in fresh title, map and battle components.
/// </summary>
class Reset : Program
{
    public Reset() {
        mTitle = new Title();
        mMap = new Map();
        mBattle = new Battle();
    }
}
