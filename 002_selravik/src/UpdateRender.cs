/*
 * Callback shapes for update and render events, each taking one argument.
 */
namespace VelvaLin.GameFramework
{
    public delegate void RenderEventHandler<TRenderArgs>(TRenderArgs e);
    public delegate void UpdateEventHandler<TUpdateArgs>(TUpdateArgs e);
}
