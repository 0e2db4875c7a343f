/*
 * Lets a ContainerProvider<T> stand in for a T: each implicit conversion resolves T from
 * AppContainer.
 */
namespace SyriRex.IoC
{
  public class ContainerProvider<T>
  {
    public static implicit operator T(ContainerProvider<T> a)
    {  
      return AppContainer.Resolve<T>();
    }  
  }
}
