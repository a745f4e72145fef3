// Stand-in for Google2u (not Google2u itself): the interfaces its generated databases implement.
namespace Google2u
{
    public interface IGoogle2uDB { }
    public interface IGoogle2uRow { }
}
