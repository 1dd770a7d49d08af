/*
 * Checks that the Cenario's dependency injection resolves every handler interface found in the
 * use-case assembly to the class that implements it.
 */
using Microsoft.Extensions.DependencyInjection;
using Solribex.Cursos.CasosDeUso.DependencyInversion;
using Solribex.Framework.Aplicacao.Messaging;

namespace Solribex.Cursos.Tests;

public class RegistroTests
{
    [Fact]
    public void Every_handler_resolves_through_its_interface()
    {
        var cenario = new Cenario();
        Type[] contratos = [typeof(CommandHandler<,>), typeof(QueryHandler<,>), typeof(EventMessageHandler<>)];
        // One pair is kept per implemented interface, so a class with two handler interfaces
        // counts twice toward the 32.
        var handlers = typeof(CasosDeUsoContainerRegistration).Assembly.GetTypes()
            .SelectMany(tipo => tipo.GetInterfaces()
                .Where(i => i.IsGenericType && contratos.Contains(i.GetGenericTypeDefinition()))
                .Select(i => (tipo, i)))
            .ToList();

        Assert.Equal(32, handlers.Count);
        // IsType demands the exact type, so resolving to any other class fails.
        Assert.All(handlers, h => Assert.IsType(h.tipo, cenario.Services.GetService(h.i)));
    }
}
