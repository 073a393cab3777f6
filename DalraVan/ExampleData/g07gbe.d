g07gb Example Program Data: n, largest absolute residual e, variance of all n, variance without e
20 3.0 1.0 0.5292
10 2.0 1.0 0.5694
